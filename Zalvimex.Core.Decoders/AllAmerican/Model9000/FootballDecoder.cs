/*
 * Decodes a Model9000 football frame into a Football object reused across calls, with the same
 * clock and possession layout as the Model9000 basketball decoder plus play clock, down, distance,
 * ball position and timeouts.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.Util;
using Sport = Zalvimex.Core.Decoders.Contracts.Football;

namespace Zalvimex.Core.Decoders.AllAmerican.Model9000
{
    // DecodeAA_CC9000_Football_247

    internal class FootballDecoder : DecoderCommon, IDecoder
    {
        readonly Sport _sport;

        public FootballDecoder()
        {
            _sport = new Sport();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            // Both minute digits of byte 4 at zero switch to seconds with tenths from byte 6 and a
            // '.' separator, the minutes shown as '0' '0'.
            if (CharToInt(Dec(packet[4], 1)) == 0 && CharToInt(Dec(packet[4], 0)) == 0)
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Dec(packet[5], 1);
                _sport.ClockSecondOnes = Dec(packet[5], 0);
                _sport.ClockTenthsSecond = Dec(packet[6]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Dec(packet[4], 1);
                _sport.ClockMinutesOnes = Dec(packet[4]);
                _sport.ClockSecondTens = Dec(packet[5], 1);
                _sport.ClockSecondOnes = Dec(packet[5], 0);
                _sport.ClockTenthsSecond = '0';
            }

            // Possession changes only when bit 0x10 or 0x20 of byte 14 is set; guest wins if both
            // are set, and neither keeps the earlier markers.
            if ((packet[14] & 0x10) != 0)
            {
                _sport.HomePossession = '<';
                _sport.GuestPossession = ' ';
            }

            if ((packet[14] & 0x20) != 0)
            {
                _sport.GuestPossession = '>';
                _sport.HomePossession = ' ';
            }

            _sport.PlayClockTens = Dec(packet[12], 1);
            _sport.PlayClockOnes = Dec(packet[12]);

            _sport.Quarter = Dec(packet[17]);

            // Scores, yards to go and ball position are two-digit values, so the third argument is
            // 2 and no hundreds digit is read.
            _sport.HomeScoreTens = Dec(packet[15], 1, 2);
            _sport.HomeScoreOnes = Dec(packet[15], 0, 2);

            _sport.GuestScoreTens = Dec(packet[16], 1, 2);
            _sport.GuestScoreOnes = Dec(packet[16], 0, 2);

            _sport.ToGoTens = Dec(packet[20], 1, 2);
            _sport.ToGoOnes = Dec(packet[20], 0, 2);

            _sport.Down = Dec(packet[18]);

            _sport.BallOnTens = Dec(packet[19], 1, 2);
            _sport.BallOnOnes = Dec(packet[19], 0, 2);

            _sport.HomeTimeouts = Dec(packet[21]);
            _sport.GuestTimeouts = Dec(packet[22]);

            return _sport;
        }
    }
}
