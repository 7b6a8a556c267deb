/*
 * Decodes an Anatec basketball packet, one character per byte at indices 1 to 21, into a reused
 * Basketball object. The clock and the shot clock each switch between two layouts based on a
 * single byte, and the shot clock's tenths digit goes through a private lookup for bytes that are
 * not plain digits.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Sport = Zalvimex.Core.Decoders.Contracts.Basketball;

namespace Zalvimex.Core.Decoders.Anatec.Main
{
    // Anatec basketball

    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        readonly Sport _sport;

        public BasketballDecoder()
        {
            _sport = new Sport();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // Byte 14 equal to 0x20 selects tenths mode, with seconds from bytes 20 and 21 and
            // tenths from byte 15; otherwise bytes 20 and 21 are minutes and the seconds come from
            // byte 15 then byte 14.
            if (packet[14] == 0x20)
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Ascii(packet[20]);
                _sport.ClockSecondOnes = Ascii(packet[21]);
                _sport.ClockTenthsSecond = Ascii(packet[15]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Ascii(packet[20]);
                _sport.ClockMinutesOnes = Ascii(packet[21]);
                _sport.ClockSecondTens = Ascii(packet[15]);
                _sport.ClockSecondOnes = Ascii(packet[14]);
                _sport.ClockTenthsSecond = '0';
            }

            _sport.Horn = packet[16] == 0x07 ? 'H' : ' ';

            _sport.HomeScoreHundreds = Ascii(packet[17]);
            _sport.HomeScoreTens = Ascii(packet[18]);
            _sport.HomeScoreOnes = Ascii(packet[19]);

            // Guest score digits run in reverse byte order, hundreds at 13 down to ones at 11,
            // unlike home at 17 to 19.
            _sport.GuestScoreHundreds = Ascii(packet[13]);
            _sport.GuestScoreTens = Ascii(packet[12]);
            _sport.GuestScoreOnes = Ascii(packet[11]);

            _sport.HomeTimeouts = Ascii(packet[10]);
            _sport.GuestTimeouts = Ascii(packet[9]);
            _sport.Period = Ascii(packet[7]);

            _sport.HomeFoulTens = Ascii(packet[3]);
            _sport.HomeFoulOnes = Ascii(packet[4]);
            _sport.GuestFoulTens = Ascii(packet[5]);
            _sport.GuestFoulOnes = Ascii(packet[6]);

            //Shot Clock
            if (int.TryParse(Ascii(packet[2]).ToString(), out var result))
            {
                // Reached when byte 2 converts to a digit: whole seconds come from bytes 1 and 2,
                // and tenths are blank.
                _sport.ShotClockSecondTens = Ascii(packet[1]);
                _sport.ShotClockSecondOnes = Ascii(packet[2]);
                _sport.ShotClockTenthsSecond = ' ';
            }
            else
            {
                // Otherwise byte 1 is the seconds digit, with a blank shown as '0', and byte 2 is
                // mapped through AnatecShotClockHexToAscii for tenths.
                _sport.ShotClockSecondTens = ' ';
                _sport.ShotClockSecondOnes = Ascii(packet[1]) == ' ' ? '0' : Ascii(packet[1]);
                _sport.ShotClockTenthsSecond = AnatecShotClockHexToAscii(packet[2]);
            }

            // possession
            if (packet[8] == '\u0054') 
            {
                // Byte 8 of 0x54 gives home and 0x47 guest, while any other value clears both
                // markers rather than keeping the old ones.
                _sport.HomePossession = '<';
                _sport.GuestPossession = ' ';
            }
            else if (packet[8] == '\u0047') 
            {
                _sport.GuestPossession = '>';
                _sport.HomePossession = ' ';
            }
            else 
            {
                _sport.GuestPossession = ' ';
                _sport.HomePossession = ' ';
            }

            return _sport;
        }

        // find Ascii eqivalent for charcters not in table
        private static char AnatecShotClockHexToAscii(byte hex)
        {
            // Bytes 0x40 to 0x49 map to '0' to '9' in order, so 0x45 gives '5'.
            switch (hex)
            {
                case 0x40: return '0';
                case 0x41: return '1';
                case 0x42: return '2';
                case 0x43: return '3';
                case 0x44: return '4';
                case 0x45: return '5';
                case 0x46: return '6';
                case 0x47: return '7';
                case 0x48: return '8';
                case 0x49: return '9';
            }
            // Any other byte falls back to '0'.
            return '0';
        }
    }
}
