/*
 * Converts single bytes from incoming packets into display characters and computes checksums over
 * byte ranges. The conversions come in a few kinds: printable-ASCII filtering, hex-nibble (BCD)
 * digits with chosen characters blanked, decimal digit positions, and fixed lookup tables that map
 * listed codes to digits and everything else to a blank. Many conversions build on one another:
 * the Bcd overloads and NautronicDigit share one nibble-selection scheme, FairplayABC reuses
 * BcdRaw, and the Ascii variants all go through Ascii(byte). Most methods are static and
 * stateless, and most catch any exception, print its message and return a blank or a partial
 * result, so a bad byte or index yields ' ' rather than an error. Other helpers derive an inning
 * number and a top/bottom marker from a BaseballSoftball's per-inning fields, and fill team names
 * on a Sport from packet bytes.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Text;

using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;

namespace Zalvimex.Core.Decoders.Utilities
{
    /// <summary>
    /// Base for decoders: the static helpers need no instance, and the only instance state is the
    /// disposed flag used by the dispose pattern below.
    /// </summary>
    public class DecoderCommon : IDisposable
    {
        /// <summary>
        /// Becomes true on the first Dispose(bool) call and stays true, so later calls skip the
        /// body.
        /// </summary>
        protected bool disposedValue = false;    // To detect redundant calls

        /// <summary>
        /// Holds no resources itself; derived classes override it, do their own cleanup, and still
        /// call this to set the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            this.Dispose(true);
            // Runs after the virtual overload, so any derived cleanup has already happened.
            GC.SuppressFinalize(this);
        }

        public static char EversanPeriod(byte d)
        {
            var c = ' ';

            try
            {
                // Only the low four bits count, so the upper nibble is ignored: 0x2C and 0x0C both
                // give 12 and return '2'. Any low nibble not listed stays a blank.
                switch ((byte)(d & 15))
                {
                    case 8:
                        c = '1';
                        break;
                    case 12:
                        c = '2';
                        break;
                    case 14:
                        c = '3';
                        break;
                    case 15:
                        c = '4';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.EversanPeriod: {exception.Message}");
            }

            return c;
        }

        public static char Dak3000Period(byte d)
        {
            var c = ' ';

            // The whole byte is compared, with no masking. Any value other than the four listed
            // returns a blank.
            switch (d)
            {
                case 1:
                    c = '1';
                    break;
                case 67:
                    c = '2';
                    break;
                case 7:
                    c = '3';
                    break;
                case 15:
                    c = '4';
                    break;
            }

            return c;
        }

        public static char Ascii(byte d, bool slz)
        {
            // Decodes through the plain overload first, so slz only ever changes a '0' into a
            // blank. Example: 0x30 with slz gives ' ', and without slz gives '0'.
            var c = Ascii(d);

            if (slz && c == '0')
            {
                c = ' ';
            }

            return c;
        }

        public static char Ascii(byte d)
        {
            var c = ' ';

            try
            {
                // Only 32 through 126 pass through as themselves. Control bytes, 127 and anything
                // with the top bit set become a blank.
                if (d >= 32 && d < 127)
                {
                    c = (char)d;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.ascii: {exception.Message}");
            }

            return c;
        }

        public static char[] AsciiArray(byte[] array)
        {
            // The output has the same length as the input, one character per byte. A null array
            // throws here, because this method has no catch.
            var characters = new char[array.Length];
            for (var i = 0; i < array.Length; i++)
            {
                characters[i] = Ascii(array[i]);
            }

            return characters;
        }

        public static char AsciiDigitOrBlank(byte d)
        {
            var c = ' ';

            try
            {
                c = Ascii(d);
                // Keeps only '0' through '9'. Letters and punctuation that Ascii let through are
                // turned into blanks.
                if (c < '0' || c > '9')
                {
                    c = ' ';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.ascii: {exception.Message}");
            }

            return c;
        }

        public static char EversanAscii(byte d)
        {
            var c = ' ';

            try
            {
                // Clearing the top bit first lets a flagged byte still decode: 0xB1 becomes 0x31
                // and returns '1'.
                c = Ascii((byte)(d & 127));
                // Besides the usual non-printables, a colon is also reported as a blank.
                if (c == ':')
                {
                    c = ' ';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.eversan_ascii: {exception.Message}");
            }

            return c;
        }

        public static char HarrisTimeAscii(byte d)
        {
            var c = ' ';

            try
            {
                // Bytes 32 through 57 pass through unchanged. After that come seven runs of ten
                // values, each starting 11 above the previous one, and the subtracted offset grows
                // by 11 per run so every run lands on '0' to '9'. Example: 75 falls in 71 to 80,
                // and 75 - 23 = 52 gives '4'. The gap values between runs (58, 59, 70, 81, ...)
                // and anything above 135 stay blank.
                if (d >= 32 && d < 58)
                {
                    // 0 - 9
                    c = (char)d;
                }
                else if (d >= 60 && d < 70)
                {
                    // 48 - 57
                    c = (char)(d - 12);
                }
                else if (d >= 71 && d < 81)
                {
                    // 48 - 57
                    c = (char)(d - 23);
                }
                else if (d >= 82 && d < 92)
                {
                    // 48 - 57
                    c = (char)(d - 34);
                }
                else if (d >= 93 && d < 103)
                {
                    // 48 - 57
                    c = (char)(d - 45);
                }
                else if (d >= 104 && d < 114)
                {
                    // 48 - 57
                    c = (char)(d - 56);
                }
                else if (d >= 115 && d < 125)
                {
                    // 48 - 57
                    c = (char)(d - 67);
                }
                else if (d >= 126 && d < 136)
                {
                    // 48 - 57
                    c = (char)(d - 78);
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.ascii: {exception.Message}");
            }

            return c;
        }

        /// <summary>
        /// Formats d with at least `digits` characters and returns position n counted from the
        /// right, with n=0 being the last. With dashIfZero (the default), leading zeros become spaces, but the
        /// last position is never blanked, so a zero value still shows one '0'. Example: d=7,
        /// digits=3 gives "  7"; n=0 returns '7' and n=2 returns ' '. A position outside the string
        /// is caught and returns a blank.
        /// </summary>
        public static char Dec(byte d, int n, int digits, bool dashIfZero = true)
        {
            try
            {
                // The "D" format pads with leading zeros to at least digits characters. A value
                // wider than digits is not truncated.
                var format = "D" + digits;
                var a = d.ToString(format).ToCharArray();

                // The blanking loop runs only when there is more than one position. With digits of
                // 1 or less, a zero stays '0'.
                if (dashIfZero && digits > 1)
                {
                    var i = 0;
                    bool found = false;
                    do
                    {
                        // Stops at the first non-zero character, so inner zeros survive. Example:
                        // d=40 and digits=3 turn "040" into " 40".
                        if(a[i] != '0')
                        {
                            found = true;
                            break;
                        }
                        else if(a[i] == '0')
                        {
                            a[i] = ' ';
                        }

                        i++;
                    } while (!found && i < digits - 1);
                }

                // Math.Abs turns an n larger than digits-1 into a positive index instead of a
                // negative one. If that index falls outside the string, the catch below returns a
                // blank.
                return a[Math.Abs(n - (digits - 1))];
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.dec: {exception.Message}");
                return ' ';
            }
        }

        public static char Dec(byte d, int i)
        {
            try
            {
                // Two characters for values 0 to 99. i=0 picks index 1 (the ones digit) and i=1
                // picks index 0 (the tens digit).
                var a = d.ToString("D2").ToCharArray();
                // Math.Abs folds i back into range: i=2 gives index 1 again, while i=3 gives index
                // 2, which is outside a two-character string and ends in the catch.
                return a[Math.Abs(i - 1)];
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.dec: {exception.Message}");
                return ' ';
            }
        }

        public static char Dec3(byte d, int i)
        {
            try
            {
                // Three-character form: i=0 picks the ones digit, i=1 the tens and i=2 the
                // hundreds. Example: 47 becomes "047", and i=2 returns '0'.
                var a = d.ToString("D3").ToCharArray();
                return a[Math.Abs(i - 2)];
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.dec: {exception.Message}");
                return ' ';
            }
        }

        public static char Digit4000(byte d)
        {
            var c = ' ';

            try
            {
                // The full byte is compared, with no masking. 255 is listed explicitly as a blank,
                // and every other unlisted value is also a blank.
                switch (d)
                {
                    case 64:
                        c = '0';
                        break;
                    case 121:
                        c = '1';
                        break;
                    case 36:
                        c = '2';
                        break;
                    case 48:
                        c = '3';
                        break;
                    case 25:
                        c = '4';
                        break;
                    case 18:
                        c = '5';
                        break;
                    case 2:
                        c = '6';
                        break;
                    case 120:
                        c = '7';
                        break;
                    case 0:
                        c = '8';
                        break;
                    case 24:
                        c = '9';
                        break;
                    case 255:
                        c = ' ';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.digit4000: {exception.Message}");
            }

            return c;
        }

        public static char Digit(byte d)
        {
            var c = ' ';

            try
            {
                // The top bit is masked off, so the same code with 0x80 set decodes to the same
                // digit. Both 103 and 111 map to '9'. Zero and unlisted codes give a blank.
                switch ((byte)(d & 127))
                {
                    case 63:
                        c = '0';
                        break;
                    case 6:
                        c = '1';
                        break;
                    case 91:
                        c = '2';
                        break;
                    case 79:
                        c = '3';
                        break;
                    case 102:
                        c = '4';
                        break;
                    case 109:
                        c = '5';
                        break;
                    case 125:
                        c = '6';
                        break;
                    case 7:
                        c = '7';
                        break;
                    case 127:
                        c = '8';
                        break;
                    case 103:
                        c = '9';
                        break;
                    case 111:
                        c = '9';
                        break;
                    case 0:
                        c = ' ';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.digit: {exception.Message}");
            }

            return c;
        }

        public static char DigitNB(byte d)
        {
            // Same table as Digit, except that the default here is '0'. So an unrecognised code or
            // zero reads as '0' rather than a blank.
            var c = '0';

            try
            {
                switch ((byte)(d & 127))
                {
                    case 63:
                        c = '0';
                        break;
                    case 6:
                        c = '1';
                        break;
                    case 91:
                        c = '2';
                        break;
                    case 79:
                        c = '3';
                        break;
                    case 102:
                        c = '4';
                        break;
                    case 109:
                        c = '5';
                        break;
                    case 125:
                        c = '6';
                        break;
                    case 7:
                        c = '7';
                        break;
                    case 127:
                        c = '8';
                        break;
                    case 103:
                        c = '9';
                        break;
                    case 111:
                        c = '9';
                        break;
                    case 0:
                        c = '0';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.digitNB: {exception.Message}");
            }

            return c;
        }

        public static char DigitMayorDisplay(byte d)
        {
            var c = ' ';

            try
            {
                // Masking with 255 keeps the whole byte, so, unlike Digit, the top bit takes part
                // in the match. Unlisted codes give a blank.
                switch ((byte)(d & 255))
                {
                    case 111:
                        c = '0';
                        break;
                    case 6:
                        c = '1';
                        break;
                    case 205:
                        c = '2';
                        break;
                    case 143:
                        c = '3';
                        break;
                    case 166:
                        c = '4';
                        break;
                    case 171:
                        c = '5';
                        break;
                    case 235:
                        c = '6';
                        break;
                    case 14:
                        c = '7';
                        break;
                    case 239:
                        c = '8';
                        break;
                    case 175:
                        c = '9';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.digitMayorDisplay: {exception.Message}");
            }

            return c;
        }

        //Operator X/Y settings 72 / 72 + 16 = Eeprom
        //119d = Digit 0
        //17d = Digit 1
        //62d = Digit 2
        //59d = Digit 3
        //89d = Digit 4
        //107d = Digit 5
        //111d = Digit 6
        //49d = Digit 7
        //127d = Digit 8
        //123d = Digit 9
        public static char DigitAtlasServisCZ(byte d)
        {
            var c = ' ';

            try
            {
                // The top bit is ignored, as in Digit. Codes that are not listed, including 0,
                // give a blank.
                switch ((byte)(d & 127))
                {
                    case 119:
                        c = '0';
                        break;
                    case 17:
                        c = '1';
                        break;
                    case 62:
                        c = '2';
                        break;
                    case 59:
                        c = '3';
                        break;
                    case 89:
                        c = '4';
                        break;
                    case 107:
                        c = '5';
                        break;
                    case 111:
                        c = '6';
                        break;
                    case 49:
                        c = '7';
                        break;
                    case 127:
                        c = '8';
                        break;
                    case 123:
                        c = '9';
                        break;
                    case 0:
                        c = ' ';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.DigitAtlasServisCZ: {exception.Message}");
            }

            return c;
        }

        public static char DigitAtlasServisCZ160byte(byte d)
        {
            var c = ' ';

            try
            {
                // Same codes as Digit, except that only 111 maps to '9'. 103 is unlisted here, so
                // it returns a blank.
                switch ((byte)(d & 127))
                {
                    case 63:
                        c = '0';
                        break;
                    case 6:
                        c = '1';
                        break;
                    case 91:
                        c = '2';
                        break;
                    case 79:
                        c = '3';
                        break;
                    case 102:
                        c = '4';
                        break;
                    case 109:
                        c = '5';
                        break;
                    case 125:
                        c = '6';
                        break;
                    case 7:
                        c = '7';
                        break;
                    case 127:
                        c = '8';
                        break;
                    case 111:
                        c = '9';
                        break;
                    case 0:
                        c = ' ';
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.DigitAtlasServisCZ: {exception.Message}");
            }

            return c;
        }

        public static char[] NautronicPenalty(char penalty)
        {
            // Both slots start blank, so any penalty character other than the four listed returns
            // two blanks.
            var a = new char[2];
            a[0] = ' ';
            a[1] = ' ';
            try
            {
                // Example: '3' gives "22" and '4' gives "5 ". The second slot is blank whenever
                // the mapped value has one character.
                switch (penalty)
                {
                    case '4':
                        a[0] = '5';
                        a[1] = ' ';
                        break;
                    case '1':
                        a[0] = '2';
                        a[1] = ' ';
                        break;
                    case '3':
                        a[0] = '2';
                        a[1] = '2';
                        break;
                    case '5':
                        a[0] = '2';
                        a[1] = '5';
                        break;
                }
            }
            catch
            {
            }

            return a;
        }

        public static bool NautronicDigit(byte[] sub, int highlow, int offset, ref char val)
        {
            var success = false;

            try
            {
                // The digit byte sits two places past offset. A null array or a negative index
                // throws and lands in the catch.
                var idx = offset + 2;
                if (idx < sub.Length)
                {
                    // In this overload A, B, C, D and F are blanked while E passes through.
                    // highlow uses the Bcd scheme: 0 selects the low nibble and 1 the high one.
                    val = Bcd(sub[idx], highlow, new[] { 'A', 'B', 'C', 'D', 'F' });
                    // Only reached when the index is in range. If it is out of range, val keeps
                    // whatever the caller passed in and the method returns false.
                    success = true;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.nautronic_digit: {exception.Message}");
                success = false;
            }

            return success;
        }

        public static char NautronicDigit(byte[] sub, int highlow, int offset)
        {
            var c = ' ';

            try
            {
                var idx = offset + 2;
                if (idx < sub.Length)
                {
                    // Unlike the ref overload, this blank set keeps D and blanks E. An
                    // out-of-range index simply leaves the blank.
                    c = Bcd(sub[idx], highlow, new[] { 'A', 'B', 'C', 'E', 'F' });
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.nautronic_digit: {exception.Message}");
                c = ' ';
            }

            return c;
        } 

        public static char NautronicTimeout(byte c)
        {
            var b = ' ';

            try
            {
                // Only the four listed byte values produce a digit, and every other value returns
                // a blank.
                switch (c)
                {
                    case 0:
                        b = '0';
                        break;
                    case 1:
                        b = '1';
                        break;
                    case 5:
                        b = '2';
                        break;
                    case 21:
                        b = '3';
                        break;
                }
            }
            catch
            {
            }

            return b;
        }

        public static char NautronicFoul(byte c)
        {
            var b = ' ';

            try
            {
                // Six listed values map to '0' through '5'. Any other value, such as 2, returns a
                // blank.
                switch (c)
                {
                    case 0:
                        b = '0';
                        break;
                    case 1:
                        b = '1';
                        break;
                    case 3:
                        b = '2';
                        break;
                    case 7:
                        b = '3';
                        break;
                    case 15:
                        b = '4';
                        break;
                    case 31:
                        b = '5';
                        break;
                }
            }
            catch
            {
            }

            return b;
        }

        public static char NevcoDigit(byte d, int i)
        {
            var c = ' ';

            try
            {
                // The hex string has two characters. i=0 selects the low nibble and i=1 the high
                // one, and that nibble is then translated through the table below. Example: 0x4A
                // with i=0 reads 'A' and returns '6', while i=1 reads '4' and returns '3'.
                var a = d.ToString("X2").ToCharArray();
                switch (a[Math.Abs(i - 1)])
                {
                    case 'F':
                        c = ' ';
                        break;
                    case '0':
                        c = '0';
                        break;
                    case '1':
                        c = '1';
                        break;
                    case '2':
                        c = '2';
                        break;
                    case '4':
                        c = '3';
                        break;
                    case '8':
                        c = '4';
                        break;
                    case '9':
                        c = '5';
                        break;
                    case 'A':
                        c = '6';
                        break;
                    case 'C':
                        c = '7';
                        break;
                    case 'D':
                        c = '8';
                        break;
                    case 'E':
                        c = '9';
                        break;
                    case '3':
                    case '5':
                    case '6':
                    case '7':
                    case 'B':
                    default:
                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.nevcodigit: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        public static char NevcoShotclockBcd(byte d, int i)
        {
            var c = ' ';

            try
            {
                // After masking with 7 the value is 0 to 7, so the string is always "0" followed
                // by one digit. Because of this, i=1 always yields '0' and i=0 yields the masked
                // digit. Example: 0x1F masks to 7, giving "07", and i=0 becomes a blank.
                c = ((byte)(d & 7)).ToString("X2").ToCharArray()[Math.Abs(i - 1)];
                if (c == '7')
                {
                    c = ' ';
                }

                if (c == 'F')
                {
                    c = ' ';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.shotclock_bcd: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        public static char FairplayABC(byte d, int p, bool useBCD = true)
        {
            char c = ' ';
            char s;
            if (useBCD)
            {
                // BcdRaw counts from the right: p=0 gives the low nibble.
                s = BcdRaw(d, p);
            }
            else
            {
                // Direct indexing counts from the left, so here p=0 gives the high nibble. This is
                // the opposite of the BCD path: for 0xB3 with p=0, this path reads 'B' and returns
                // '2', while the BCD path reads '3' and returns a blank. There is no catch here,
                // so a p outside 0..1 throws to the caller.
                s = d.ToString("X2")[p];
            }

            switch (s)
            {
                case 'A':
                    c = '1';
                    break;
                case 'B':
                    c = '2';
                    break;
                case 'C':
                    c = '3';
                    break;
                default:
                    break;
            }

            return c;
        }

        public static char FairplayOuts(byte d)
        {
            char c = ' ';

            // The whole byte must match one of three codes exactly. Anything else returns a blank.
            switch (d)
            {
                case 191:
                    c = '0';
                    break;
                case 134:
                    c = '1';
                    break;
                case 219:
                    c = '2';
                    break;
                default:
                    break;
            }

            return c;
        }

        /// <summary>
        /// Turns a blank into '0' and returns every other character unchanged.
        /// </summary>
        public static char BlankToZero(char c)
        {
            var n = '0';
            if (c != ' ')
            {
                n = c;
            }

            return n;
        }

        /// <summary>
        /// Suppresses a zero only when the hundreds position is blank. With hundreds '1', a '0' is
        /// kept; with hundreds ' ', a '0' becomes ' '. Non-zero characters always pass through.
        /// </summary>
        public static char BlankZero(char c, char hundreds)
        {
            var n = ' ';
            if (hundreds != ' ')
            {
                n = c;
            }
            else if (c != '0')
            {
                n = c;
            }

            return n;
        }

        public static char TopBottomInning(BaseballSoftball sport, int inning)
        {
            // Guest and home alternate, so inning k has its guest value at index 2(k-1) and its
            // home value at index 2(k-1)+1.
            var innings = new[]
            {
                sport.GuestInning1, sport.HomeInning1,
                sport.GuestInning2, sport.HomeInning2,
                sport.GuestInning3, sport.HomeInning3,
                sport.GuestInning4, sport.HomeInning4,
                sport.GuestInning5, sport.HomeInning5,
                sport.GuestInning6, sport.HomeInning6,
                sport.GuestInning7, sport.HomeInning7,
                sport.GuestInning8, sport.HomeInning8,
                sport.GuestInning9, sport.HomeInning9,
                sport.GuestInning10, sport.HomeInning10,
            };

            var tf = 'T';

            try
            {
                // Innings outside 1 to 10 keep 'T'. Otherwise the result is 'B' whenever the home
                // value for that inning is not blank. Example: inning=3 gives i=4, so HomeInning3
                // at index 5 decides.
                if (inning > 0 && inning < 11)
                {
                    var i = (inning - 1) * 2;
                    if (innings[i + 1] != ' ')
                    {
                        tf = 'B';
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"DecoderCommon.TopBottomInning: {exception.Message}");
            }

            return tf;
        }

        public static char[] TopBottomInning(BaseballSoftball sport)
        {
            // Both arrays run from inning 10 down to inning 1, so the scan below finds the highest
            // inning that has any entry.
            var hometop = new[] { sport.HomeInning10, sport.HomeInning9, sport.HomeInning8, sport.HomeInning7, sport.HomeInning6, sport.HomeInning5, sport.HomeInning4, sport.HomeInning3, sport.HomeInning2, sport.HomeInning1 };
            var visitortop = new[] { sport.GuestInning10, sport.GuestInning9, sport.GuestInning8, sport.GuestInning7, sport.GuestInning6, sport.GuestInning5, sport.GuestInning4, sport.GuestInning3, sport.GuestInning2, sport.GuestInning1 };

            var tf = new[] { ' ', ' ', 'T' };
            var inning = 10;

            try
            {
                // The home side is checked first: a non-blank home value gives 'B', otherwise a
                // non-blank guest value gives 'T'. Each fully blank inning lowers the count, but
                // never below 1. Example: guest innings 1 to 3 and home innings 1 to 2 filled
                // means innings 10 to 4 are skipped, and inning 3 has only a guest value, giving
                // "03T". All blank gives "01T".
                for (var i = 0; i < 10; i++)
                {
                    if (hometop[i] != ' ')
                    {
                        tf[2] = 'B';
                        break;
                    }
                    else if (visitortop[i] != ' ')
                    {
                        tf[2] = 'T';
                        break;
                    }
                    else if (inning > 1)
                    {
                        inning--;
                    }
                }

                // Two-digit padding puts the tens digit in tf[0] and the ones digit in tf[1], and
                // tf[2] holds the marker.
                var chars = inning.ToString("D2").ToCharArray();
                tf[0] = chars[0];
                tf[1] = chars[1];
            }
            catch (Exception exception)
            {
                Debug.Print($"DecoderCommon.TopBottomInning: {exception.Message}");
            }

            return tf;
        }

        public static char TopBottomInning(BaseballSoftball baseball, int inning, int outs)
        {
            var tf = ' ';

            try
            {
                // The two comparisons together mean "not equal to the current inning". So any
                // inning other than the current one, or 0, gives 'T'.
                if (inning > Util.StringToInt(baseball.Inning) || inning < Util.StringToInt(baseball.Inning) || inning == 0)
                {
                    tf = 'T';
                }
                else if (outs < Util.StringToInt(baseball.Outs.ToString()))
                {
                    tf = 'B';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"DecoderCommon.TopBottomInning: {exception.Message}");
            }

            return tf;
        }

        public static char[] TopBottomInning2(BaseballSoftball sport)
        {
            var hometop = new[] { sport.HomeInning10, sport.HomeInning9, sport.HomeInning8, sport.HomeInning7, sport.HomeInning6, sport.HomeInning5, sport.HomeInning4, sport.HomeInning3, sport.HomeInning2, sport.HomeInning1 };
            var visitortop = new[] { sport.GuestInning10, sport.GuestInning9, sport.GuestInning8, sport.GuestInning7, sport.GuestInning6, sport.GuestInning5, sport.GuestInning4, sport.GuestInning3, sport.GuestInning2, sport.GuestInning1 };

            var tf = new[] { ' ', ' ', 'T' };
            var inning = 10;

            try
            {
                for (var i = 0; i < 10; i++)
                {
                    // The scan runs from inning 10 down. When both sides have a value, the inning
                    // is finished, so the count moves on to the next inning at top. When only the
                    // guest has a value, it is the bottom of that inning. A home-only inning falls
                    // through and is counted down like a blank one. Example: guest 1 to 3 and home
                    // 1 to 2 give "03B". Guest and home 1 to 3 give "04T". A filled inning 10
                    // gives "11T".
                    if (visitortop[i] != ' ' && hometop[i] != ' ')
                    {
                        tf[2] = 'T';
                        inning = inning + 1;
                        break;
                    }
                    else if (visitortop[i] != ' ' && hometop[i] == ' ')
                    {
                        tf[2] = 'B';
                        break;
                    }
                    else if (inning > 1)
                    {
                        inning--;
                    }
                }

                var chars = inning.ToString("D2").ToCharArray();
                tf[0] = chars[0];
                tf[1] = chars[1];
            }
            catch (Exception exception)
            {
                Debug.Print($"DecoderCommon.TopBottomInning2: {exception.Message}");
            }

            return tf;
        }

        public static char MaskOneZero(byte d, byte mask)
        {
            var n = '0';
            try
            {
                // Returns '1' when any bit in mask is set in d, and '0' otherwise, including when
                // mask is 0.
                if ((d & mask) != 0x00)
                {
                    n = '1';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.maskOneZero: {exception.Message}");
            }

            return n;
        }

        public static char BcdRaw(byte d, int i)
        {
            try
            {
                // Returns the hex character as it is, with no blanking. i=0 gives the low nibble
                // and i=1 the high one. Other values of i fold through Math.Abs, and an
                // out-of-range index falls into the catch.
                var a = d.ToString("X2").ToCharArray();
                return a[Math.Abs(i - 1)];
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.bcdraw: {exception.Message}");
                return ' ';
            }
        }

        private static char Bcd(byte d, int i, char[] blank)
        {
            char c;

            try
            {
                var a = d.ToString("X2").ToCharArray();
                c = a[Math.Abs(i - 1)];

                // A nibble that appears in the caller's list becomes a blank. Example: 0x3D with
                // i=0 reads 'D' and is blanked when D is in the list.
                for (var x = 0; x < blank.Length; x++)
                {
                    if (blank[x] == c)
                    {
                        c = ' ';
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.bcd: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        public static char Bcd(byte d, int i)
        {
            char c;

            try
            {
                var a = d.ToString("X2").ToCharArray();
                c = a[Math.Abs(i - 1)];
                // Any non-decimal nibble becomes a blank, so only '0' through '9' survive.
                if (c == 'A' || c == 'B' || c == 'C' || c == 'D' || c == 'E' || c == 'F')
                {
                    c = ' ';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.bcd: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        /// <summary>
        /// Space and _Blank are both the blank character that the conversions above return.
        /// </summary>
        public const char Space = ' ';
        public const char _Blank = ' ';
        public const char Zero = '0';
        public const char Star = '*';
        public const byte COLON = (byte)':';

        /// <summary>
        /// The low nibble, as Bcd(d, 0).
        /// </summary>
        public static char Bcd(byte d) => Bcd(d, 0);

        /// <summary>
        /// The high nibble when high is set, else the low one.
        /// </summary>
        public static char Bcd(byte d, bool high) => Bcd(d, high ? 1 : 0);

        /// <summary>
        /// The ones digit, as Dec(d, 0).
        /// </summary>
        public static char Dec(byte d) => Dec(d, 0);

        /// <summary>
        /// Low-nibble shortcut for the overload below.
        /// </summary>
        public static char BcdZeroBlank(byte d) => BcdZeroBlank(d, 0);

        /// <summary>
        /// Low-nibble shortcut for NevcoDigit.
        /// </summary>
        public static char NevcoDigit(byte d) => NevcoDigit(d, 0);

        public static char BcdZeroBlank(byte d, int i)
        {
            char c;

            try
            {
                var a = d.ToString("X2").ToCharArray();
                c = a[Math.Abs(i - 1)];
                // Hex letters become '0' rather than a blank. Example: 0x2B with i=0 returns '0'.
                if (c > '9')
                {
                    c = '0';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.bcd: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        public static char Bcd(byte d, int i, char blank)
        {
            char c;

            try
            {
                var a = d.ToString("X2").ToCharArray();
                c = a[Math.Abs(i - 1)];
                // Only the one given character is blanked. Every other hex character, letters
                // included, passes through.
                if (c == blank)
                {
                    c = ' ';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.bcd: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        public static char Bcd(byte d, byte mask, int i)
        {
            char c;

            try
            {
                // The mask is applied before formatting, so bits outside it cannot affect either
                // nibble. Only 'F' is then blanked.
                var a = ((byte)(d & mask)).ToString("X2").ToCharArray();
                c = a[Math.Abs(i - 1)];
                if (c == 'F')
                {
                    c = ' ';
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"ProtocolDecoders.bcd: {exception.Message}");
                c = ' ';
            }

            return c;
        }

        public static byte CheckSum(byte[] buff)
        {
            var a = 0;

            try
            {
                for (var i = 0; i < buff.Length; i++)
                {
                    // Adds into an int and then keeps the low eight bits. Example: 200 + 100 =
                    // 300, which returns 44. If an exception occurs, the catch keeps the partial
                    // sum.
                    a += buff[i];
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.checksum: {exception.Message}");
            }

            return (byte)a;
        }

        public static byte CheckSum(byte[] buff, int start, int cslen)
        {
            var a = 0;

            try
            {
                // Sums from start up to but not including the last cslen bytes, which typically
                // hold the checksum itself. If start is at or past that point, the result is 0.
                for (var i = start; i < buff.Length - cslen; i++)
                {
                    a += buff[i];
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.checksum2: {exception.Message}");
            }

            return (byte)a;
        }

        static public int CheckSum2(byte[] buff, int start, int cslen)
        {
            var a = 0;

            try
            {
                // Same range as CheckSum(buff, start, cslen), but the full int sum is returned
                // with no truncation.
                for (var i = start; i < buff.Length - cslen; i++)
                {
                    a += buff[i];
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.checksum2: {exception.Message}");
            }

            return a;
        }

        static public int CheckSum3(byte[] buff, int start, int cslen)
        {
            var a = 0;

            try
            {
                // Here cslen is an exclusive end index, not a count trimmed from the end. It must
                // not exceed buff.Length, otherwise the catch returns the sum up to that point.
                for (var i = start; i < cslen; i++)
                {
                    a += buff[i];
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.checksum3: {exception.Message}");
            }

            return a;
        }

        static public ushort CheckSum4(byte[] buff, int start, int stop)
        {
            ushort a = 0;

            try
            {
                // stop is inclusive, and the ushort sum wraps past 65535.
                for (int i = start; i <= stop; i++)
                {
                    a += buff[i];
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.checksum4: {exception.Message}");
            }

            return a;
        }

        public static byte XORCheckSum(byte[] buff, int start, int len)
        {
            byte cs = 0;
            try
            {
                // len is an exclusive end index. Example: bytes 0x0F and 0xF0 XOR to 0xFF, and an
                // empty range returns 0.
                for (int i = start; i < len; i++)
                {
                    cs ^= buff[i];
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.XORchecksum: {exception.Message}");
            }

            return cs;
        }

        public static byte Modulo256Checksum(byte[] buff, int start, int len)
        {
            byte cs = 0;
            try
            {
                // len is again an exclusive end index. Byte addition wraps at 256 on each step.
                for (int i = start; i < len; i++)
                {
                    cs += buff[i];
                }
                cs = (byte)(cs % 0x100);
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.Modulo256Checksum: {exception.Message}");
            }

            return cs;
        }

        public static char Bit(byte d, char c)
        {
            var n = ' ';

            try
            {
                // Each selector masks its own bits. 'B' reads the low three bits (0, 1, 3 and 7
                // give '0' to '3'), 'S' reads bits 2 and 3 (0, 4 and 12 give '0' to '2'), and 'O'
                // reads the low two bits (0, 1 and 3 give '0' to '2'). Any other pattern, or any
                // other selector, returns a blank.
                switch (c)
                {
                    case 'B':
                        if ((d & 7) == 0)
                        {
                            n = '0';
                        }

                        if ((d & 7) == 1)
                        {
                            n = '1';
                        }

                        if ((d & 7) == 3)
                        {
                            n = '2';
                        }

                        if ((d & 7) == 7)
                        {
                            n = '3';
                        }

                        break;
                    case 'S':
                        if ((d & 12) == 0)
                        {
                            n = '0';
                        }

                        if ((d & 12) == 4)
                        {
                            n = '1';
                        }

                        if ((d & 12) == 12)
                        {
                            n = '2';
                        }

                        break;
                    case 'O':
                        if ((d & 3) == 0)
                        {
                            n = '0';
                        }

                        if ((d & 3) == 1)
                        {
                            n = '1';
                        }

                        if ((d & 3) == 3)
                        {
                            n = '2';
                        }

                        break;
                }
            }
            catch (Exception exception)
            {
                Debug.Print($"PacketDecoders.Bit: {exception.Message}");
                n = ' ';
            }

            return n;
        }

        public static Bot InsertSportTeamNames(Bot bot, string visitor, string home)
        {
            var sport = bot.Sport;
            // A bot without a Sport is returned untouched.
            if (sport != null)
            {
                // An existing name is replaced only when the new one is not judged empty by
                // Util.IsNullOrEmptyTrimmed. The same bot instance is returned.
                sport.HomeTeamName = !(Util.IsNullOrEmptyTrimmed(home)) ? home : sport.HomeTeamName;
                sport.GuestTeamName = !(Util.IsNullOrEmptyTrimmed(visitor)) ? visitor : sport.GuestTeamName;
            }

            return bot;
        }

        protected static void SetHomeName<T>(Sport sport, T[] packet, Func<T, char> action, int offset)
        {
            var homeName = GetName(packet, action, offset);
            // A name made of eight blanks is still non-empty, so it does replace the existing
            // name.
            if (!string.IsNullOrEmpty(homeName))
                sport.HomeTeamName = homeName;
        }

        protected static void SetVisitorName<T>(Sport sport, T[] packet, Func<T, char> action, int offset)
        {
            var visitorName = GetName(packet, action, offset);
            if (!string.IsNullOrEmpty(visitorName))
                sport.GuestTeamName = visitorName;
        }

        private static string GetName<T>(T[] packet, Func<T, char> action, int offset)
        {
            // An empty packet yields an empty name, so the setters leave the existing name
            // unchanged. A null packet throws from Any().
            if(!packet.Any())
                return string.Empty;

            var name = new StringBuilder();
            // Reads at most eight elements starting at offset and passes each through action.
            // Positions past the end are skipped, so a short packet gives a shorter name instead
            // of failing.
            for (var i = 0; i < 8; i++)
            {
                if (packet.Length > offset + i)
                    name.Append(action(packet[offset + i]));
            }

            return name.ToString();
        }

        protected string GetStringValue(char[] packet, int startIndex, int length)
        {
            var stringBuilder = new StringBuilder();

            // Always returns exactly length characters, padding with blanks past the end of
            // packet. A negative startIndex throws, because there is no catch.
            for (var i = startIndex; i < startIndex + length; i++)
            {
                if (i < packet.Length)
                {
                    stringBuilder.Append(packet[i]);
                }
                else
                {
                    stringBuilder.Append(' ');
                }
            }

            return stringBuilder.ToString();
        }
    }
}
