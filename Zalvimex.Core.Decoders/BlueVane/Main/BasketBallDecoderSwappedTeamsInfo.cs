/*
 * Reads a fixed-position BlueVane payload of at least 16 bytes into basketball fields. packet[15]
 * is a bit-flag byte that selects the clock formats, the score hundreds and the horn. Guest values
 * sit at lower indexes than the matching home values for fouls, score and timeouts. Errors are
 * logged and rethrown so that the framing protocol records them.
 */
namespace Zalvimex.Core.Decoders.BlueVane.Main
{
    using Contracts;
    using Utilities;

    internal class BasketBallDecoderSwappedTeamsInfo : DecoderCommon, IDecoder
    {
        /// <summary>
        /// One Basketball instance is reused and returned on every call.
        /// </summary>
        readonly Basketball _sport;

        public BasketBallDecoderSwappedTeamsInfo()
        {
            _sport = new Basketball();
        }

        // All sports scoreboard have the same format info.
        public Sport Decode(byte[] packet)
        {
            try
            {
                _sport.EventId = EventType.Basketball;
                // Seconds-and-tenths mode needs flag 0x04 and a blank at index 2: bytes '4','5','
                // ','6' give minutes 00, seconds 45 and tenths 6, skipping the blank.
                if (GetClockMode(packet) == '.')
                {
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = BlankToZero(Ascii(packet[0]));
                    _sport.ClockSecondOnes = BlankToZero(Ascii(packet[1]));
                    _sport.ClockTenthsSecond = BlankToZero(Ascii(packet[3]));
                }
                else if (GetClockMode(packet) == ':')
                {
                    // Reached whenever the mode is not '.', since GetClockMode has only these two
                    // results.
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = BlankToZero(Ascii(packet[0]));
                    _sport.ClockMinutesOnes = BlankToZero(Ascii(packet[1]));
                    _sport.ClockSecondTens = BlankToZero(Ascii(packet[2]));
                    _sport.ClockSecondOnes = BlankToZero(Ascii(packet[3]));
                    _sport.ClockTenthsSecond = '0';
                }

                // Flag 0x40 reads indexes 10 and 11 as seconds and tenths; without it they are
                // whole seconds with tenths '0'.
                if ((packet[15] & 0x40) != 0)
                {
                    _sport.ShotClockSecondTens = ' ';
                    _sport.ShotClockSecondOnes = Ascii(packet[10]);
                    _sport.ShotClockTenthsSecond = Ascii(packet[11]);
                }
                else
                {
                    _sport.ShotClockSecondTens = Ascii(packet[10]);
                    _sport.ShotClockSecondOnes = Ascii(packet[11]);
                    _sport.ShotClockTenthsSecond = '0';
                }

                _sport.GuestFoulOnes = Ascii(packet[4]);     // Team fouls HOME/REMOTE
                _sport.HomeFoulOnes = Ascii(packet[5]);
                _sport.GuestScoreTens = Ascii(packet[6]);
                _sport.GuestScoreOnes = Ascii(packet[7]);
                // A hundreds digit is shown when bit 0x20 is set, unless tens and ones are both
                // '9'; for example, a flag with "05" reads as 105 and with "09" as 109.
                _sport.GuestScoreHundreds = (packet[15] & 0x20) != 0 && !(_sport.GuestScoreTens == '9' && _sport.GuestScoreOnes == '9')
                    ? '1'
                    : ' ';
                _sport.HomeScoreTens = Ascii(packet[8]);
                _sport.HomeScoreOnes = Ascii(packet[9]);
                _sport.HomeScoreHundreds = (packet[15] & 0x10) != 0 && !(_sport.HomeScoreTens == '9' && _sport.HomeScoreOnes == '9')
                    ? '1'
                    : ' ';
                _sport.GuestTimeouts = Ascii(packet[12]);
                _sport.HomeTimeouts = Ascii(packet[13]);
                _sport.Period = Ascii(packet[14]);
                _sport.Horn = (packet[15] & 0x02) != 0 ? 'H' : ' ';

                return _sport;
            }
            catch (System.Exception e)
            {
                Debug.Print("PacketDecoders.BlueVane.BasketballDecoder" + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Both conditions are needed: flag 0x04 with a non-blank index 2 still gives
        /// minutes-and-seconds mode.
        /// </summary>
        private static char GetClockMode(byte[] packet) => (packet[15] & 0x04) != 0 && Ascii(packet[2]) == ' ' ? '.' : ':';
    }
}
