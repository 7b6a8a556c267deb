/*
 * Gives each sport decoder one long-lived Sport-derived object and a routine that turns runs of
 * packet bytes into short text. The constructor creates the object once, and subclasses fill its
 * fields packet by packet and hand the same instance back from Decode. DakText splits a byte range
 * into groups separated by zero bytes. It looks each group up with DakTextCompare against fixed
 * byte sequences tied to characters, then pads or cuts the result to eight characters.
 */
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    public class DecoderBase<T>
      : DecoderCommon, IDecoder
        where T : Sport, new()
    {
        /// <summary>
        /// This is the single instance that every Decode call on this decoder writes to and
        /// returns; only the constructor assigns it in this class.
        /// </summary>
        protected T Sport;

        protected DecoderBase()
        {
            Sport = new T();
        }

        /// <summary>
        /// The base version returns the object as it stands without reading the packet.
        /// </summary>
        public virtual Sport Decode(byte[] packet) => Sport;

        /// <summary>
        /// Returns exactly eight characters decoded from packet[start] through packet[end]
        /// inclusive, and drops groups that match nothing. Example: five recognised groups give
        /// those five letters followed by three spaces, while nine or more letters are cut to the
        /// first eight.
        /// </summary>
        protected static string DakText(byte[] packet, int start, int end)
        {
            var builder = new StringBuilder();
            var i = start;

            // sp marks that the current group is finished and must be matched before the next byte
            // is gathered.
            var sp = false;
            // Holds up to six bytes of the current group. Unused slots stay zero, and
            // DakTextCompare relies on this to tell a full match from a mere prefix.
            byte[] temp = new byte[6];
            var j = 0;

            // Any exception inside the loop, such as an index past the end of packet, is swallowed
            // by the empty catch, and the letters gathered so far are kept.
            try
            {
                while (i <= end)
                {
                    // Nonzero bytes are collected into the group. A zero byte ends the group, and
                    // so does a seventh nonzero byte once six are held; that seventh byte is not
                    // kept.
                    if (packet[i] > 0 && j < 6)
                    {
                        temp[j] = packet[i];
                        j++;
                    }
                    else
                        sp = true;

                    // Reaching end also flushes the group, so a last group with no trailing zero
                    // is still matched.
                    if (i == end)
                        sp = true;

                    if (sp)
                    {
                        // A group that matches none of the sequences adds nothing; this includes
                        // the empty group left by two zero bytes in a row. Several characters
                        // accept two sequences of different lengths.
                        if (DakTextCompare(temp, new byte[] { 0xfe, 0x09, 0xfe }))
                            builder.Append("A");
                        if (DakTextCompare(temp, new byte[] { 0xfe, 0x09, 0x09, 0xfe }))
                            builder.Append("A");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x89, 0x76 }))
                            builder.Append("B");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x89, 0x89, 0x76 }))
                            builder.Append("B");
                        if (DakTextCompare(temp, new byte[] { 0x7e, 0x81, 0x42 }))
                            builder.Append("C");
                        if (DakTextCompare(temp, new byte[] { 0x7e, 0x81, 0x81, 0x42 }))
                            builder.Append("C");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x81, 0x7E }))
                            builder.Append("D");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x81, 0x81, 0x7e }))
                            builder.Append("D");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x89, 0x81 }))
                            builder.Append("E");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x89, 0x89, 0x81 }))
                            builder.Append("E");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x09, 0x01 }))
                            builder.Append("F");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x09, 0x09, 0x01 }))
                            builder.Append("F");
                        if (DakTextCompare(temp, new byte[] { 0x7e, 0x81, 0x89, 0x7a }))
                            builder.Append("G");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x08, 0xff }))
                            builder.Append("H");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x08, 0x08, 0xff }))
                            builder.Append("H");
                        if (DakTextCompare(temp, new byte[] { 0xff }))
                            builder.Append("I");
                        if (DakTextCompare(temp, new byte[] { 0x81, 0xff, 0x81 }))
                            builder.Append("I");
                        if (DakTextCompare(temp, new byte[] { 0x60, 0x80, 0x7f }))
                            builder.Append("J");
                        if (DakTextCompare(temp, new byte[] { 0x60, 0x80, 0x80, 0x7f }))
                            builder.Append("J");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x18, 0x24, 0xc3 }))
                            builder.Append("K");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x80, 0x80 }))
                            builder.Append("L");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x80, 0x80, 0x80 }))
                            builder.Append("L");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x02, 0x0c, 0x02, 0xff }))
                            builder.Append("M");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x0c, 0x30, 0xff }))
                            builder.Append("N");
                        if (DakTextCompare(temp, new byte[] { 0x7e, 0x81, 0x7e }))
                            builder.Append("O");
                        if (DakTextCompare(temp, new byte[] { 0x7e, 0x81, 0x81, 0x7e }))
                            builder.Append("O");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x09, 0x06 }))
                            builder.Append("P");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x09, 0x09, 0x06 }))
                            builder.Append("P");
                        if (DakTextCompare(temp, new byte[] { 0x7e, 0x81, 0xa1, 0x7e, 0x80 }))
                            builder.Append("Q");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x11, 0xee }))
                            builder.Append("R");
                        if (DakTextCompare(temp, new byte[] { 0xff, 0x19, 0x29, 0xc6 }))
                            builder.Append("R");
                        if (DakTextCompare(temp, new byte[] { 0x46, 0x89, 0x72 }))
                            builder.Append("S");
                        if (DakTextCompare(temp, new byte[] { 0x46, 0x89, 0x89, 0x72 }))
                            builder.Append("S");
                        if (DakTextCompare(temp, new byte[] { 0x01, 0xff, 0x01 }))
                            builder.Append("T");
                        if (DakTextCompare(temp, new byte[] { 0x01, 0x01, 0xff, 0x01, 0x01 }))
                            builder.Append("T");
                        if (DakTextCompare(temp, new byte[] { 0x7f, 0x80, 0x7f }))
                            builder.Append("U");
                        if (DakTextCompare(temp, new byte[] { 0x7f, 0x80, 0x80, 0x7f }))
                            builder.Append("U");
                        if (DakTextCompare(temp, new byte[] { 0x3f, 0x40, 0x80, 0x40, 0x3f }))
                            builder.Append("V");
                        if (DakTextCompare(temp, new byte[] { 0x7f, 0x80, 0x70, 0x80, 0x7f }))
                            builder.Append("W");
                        if (DakTextCompare(temp, new byte[] { 0xe3, 0x14, 0x08, 0x14, 0xe3 }))
                            builder.Append("X");
                        if (DakTextCompare(temp, new byte[] { 0x07, 0x08, 0xf0, 0x08, 0x07 }))
                            builder.Append("Y");
                        if (DakTextCompare(temp, new byte[] { 0xe1, 0x91, 0x89, 0x87 }))
                            builder.Append("Z");
                        if (DakTextCompare(temp, new byte[] { 0x80 }))
                            builder.Append(".");
                        if (DakTextCompare(temp, new byte[] { 0x80, 0x60 }))
                            builder.Append(",");

                        // A fresh zeroed buffer resets the group, so leftover bytes from a longer
                        // previous group cannot affect the next match.
                        temp = new byte[6];
                        j = 0;
                        sp = false;
                    }

                    i++;
                }
            }
            catch { }

            // Eight spaces are appended so that the Substring below never runs past the end, even
            // when no letter was decoded.
            for (int k = 0; k < 8; k++)
                builder.Append(" ");

            return builder.ToString().Substring(0, 8);
        }

        /// <summary>
        /// Returns true only when temp starts with every byte of dchar and the byte right after
        /// them is zero, which means the group is exactly dchar. Example: a four-byte group never
        /// matches a three-byte sequence that is its prefix, because temp[3] is nonzero.
        /// </summary>
        private static bool DakTextCompare(byte[] temp, byte[] dchar)
        {
            try
            {
                for (int i = 0; i < dchar.Length; i++)
                {
                    if (temp[i] != dchar[i])
                        return false;
                }

                // temp is six bytes long and the longest sequence here is five, so this index
                // stays in range; the catch returns false for any longer dchar.
                return temp[dchar.Length] == 0;
            }
            catch
            {
                return false;
            }
        }
    }
}
