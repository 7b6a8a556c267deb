/*
 * Converts between ints and 16-digit hexadecimal strings.
 */
namespace Zalvimex.Core.Decoders.Utilities
{
    public static class Hex16
    {
        public static string IntToHex(int id)
        {
            // Left-pads with zeros, e.g. 255 gives 00000000000000FF.
            var s = "0000000000000000" + id.ToString("X");
            return s.Substring(s.Length - 16, 16);
        }

        public static int HexToint(string strHex) => (int) Util.Hex2Dec(strHex);
    }
}
