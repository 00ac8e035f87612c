/*
 * Reads the code point at the start of a string: a surrogate pair gives its combined UTF-32 value
 * and length 2, any other char its value and 1.
 */
namespace Jet.SVG
{
    public class UTF8
    {
        public UTF8()
        {
        }

        /////////////////////////////////////////////////
        static public int UTF8toUnicode( out int unicode,  string utf8 )
        {
            if( char.IsSurrogatePair( utf8, 0 ) )
            {
                unicode = char.ConvertToUtf32( utf8, 0 );
                return (2);
            }
            unicode = utf8[0];
            return (1);
        }
    }
}
