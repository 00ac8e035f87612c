using UnityEngine;

public class PlatformUtils
{
    /// <summary>
    /// path is under Resources/ and has no extension; null when nothing of that type is there.
    /// </summary>
    public static Object LoadResource(string path, System.Type type)
    {
        return Resources.Load(path, type);
    }
}
