/*
 * Writes labelled diagnostic lines to the console, prefixed with "Main - " or a slot number;
 * because PrintMessage is marked Conditional("DEBUG"), calls to it are removed from builds without
 * DEBUG defined.
 */
using System.Diagnostics;


namespace Zalvimex.Core.Decoders.Utilities {
 public class Debug
    {
        public static void Print( string s)
        {
            PrintMessage("Main - " + s);
        }
        public static void Print(int slot, string s)
        {
            if (slot >= 0)
            {
                PrintMessage("Slot# " + slot + " - " + s);
            }
            else
            {
                Print(s);
            }
        }


        [Conditional("DEBUG")]
        private static void PrintMessage(string s)
        {
            System.Console.WriteLine(s);
        }
}

}
