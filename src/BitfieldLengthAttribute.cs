// Marks a struct/class member that will be packed as a bitfield.
// The width is specified in bits.
using System;

/// <summary>
/// One width per field, set in bits at construction.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
internal sealed class BitfieldLengthAttribute : Attribute
{
    uint length;

    public uint Length { get { return length; } }

    /// <summary>
    /// The width is stored as given; no range is enforced here.
    /// </summary>
    public BitfieldLengthAttribute(uint length)
    {
        this.length = length;
    }
}
