/*
 * Decodes a sixteen-byte football payload into one Football object that the constructor creates
 * and each Decode call refills and returns. Clock digits come from indices 0 to 3, scores from 6
 * to 9, the quarter from 10 and timeouts from 13 and 14, each through Digit4000.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    internal class FootballCode27Decoder : DecoderCommon, IDecoder
    {
        #region Constructors

        public FootballCode27Decoder()
        {
            _sport = new Football();
        }
        #endregion

        #region Members

        private readonly Football _sport;

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            var secTens = Digit4000(packet[3]); // We need this twice, so load it now
            // A blank at index 3 means a sub-minute clock, so '4','5','7',' ' shows 00 minutes and
            // 45.7 seconds. Any other value reads the four digits as minutes and seconds, so
            // '1','2','3','4' becomes 12:34 with tenths '0'.
            if (secTens == ' ')
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Digit4000(packet[0]);
                _sport.ClockSecondOnes = Digit4000(packet[1]);
                _sport.ClockTenthsSecond = Digit4000(packet[2]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Digit4000(packet[0]);
                _sport.ClockMinutesOnes = Digit4000(packet[1]);
                _sport.ClockSecondTens = Digit4000(packet[2]);
                _sport.ClockSecondOnes = secTens;
                _sport.ClockTenthsSecond = '0';

            }

            // Scorer information data, tens and ones
            _sport.HomeScoreTens = Digit4000(packet[6]);
            _sport.HomeScoreOnes = Digit4000(packet[7]);
            _sport.GuestScoreTens = Digit4000(packet[8]);
            _sport.GuestScoreOnes = Digit4000(packet[9]);

            // Quarter of play information
            _sport.Quarter = Digit4000(packet[10]);

            // Timeout information about each team
            _sport.HomeTimeouts = Digit4000(packet[13]);
            _sport.GuestTimeouts = Digit4000(packet[14]);

            // Team in possession of the ball
            _sport.HomePossession = (packet[12] == 0xF8) ? '<' : _Blank;
            _sport.GuestPossession = (packet[12] == 0xC7) ? '>' : _Blank;

            return _sport;
        }

        #endregion

    }
}
