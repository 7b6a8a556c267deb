/*
 * Stores a DateTime as 12 hex digits of its ticks.
 */
using System;
using System.Globalization;

namespace Zalvimex.Core.Decoders.Utilities
{
    public static class HexDateTime12
    {
        public static string DateTimeToHex(DateTime dt) => dt.Ticks.ToString("X").Substring(0, 12);

        public static DateTime HexToDateTime(string strHex)
        {
            // The three appended zeros replace the digits dropped when encoding 15-digit tick
            // counts.
            var l = long.Parse($"{strHex}000", NumberStyles.HexNumber);
            return new DateTime(l);
        }
    }
}
