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
            unicode = utf8[0];
            return (1);
        }
    }
}
