/*
 * Updates one Football object from a frame, keeping that object across calls and returning it each
 * time. The game and play clocks are read from every frame. Possession, quarter, scores, timeouts,
 * distance, down, ball position and horn are read only when byte 9 is 17; otherwise they keep
 * their earlier values. Index 1 of Bcd feeds tens fields and index 0 feeds ones fields.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    /// <inheritdoc cref="IDecoder"/>
    /// <inheritdoc cref="DecoderCommon"/>
    /// <summary>
    ///     Decode all packets for Football.
    /// </summary>
    public class FootballDecoder : DecoderCommon, IDecoder
    {
        private readonly Football _sport;
        public FootballDecoder()
        {
            _sport = new Football();
        }

        /// <inheritdoc cref="IDecoder.Decode" />
        /// <inheritdoc cref="DecoderCommon" />
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            // Clock - Minutes & Seconds.
            if (Util.CharToInt(Bcd(packet[4], 1)) == 0 && Util.CharToInt(Bcd(packet[4], 0)) == 0)
            {
                // Display hundreds/tenths.
                _sport.ClockMode = '.';
                // Zero minutes in byte 4 selects '.' mode: minutes become '0' and tenths come from
                // byte 6.
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Bcd(packet[5], 1);
                _sport.ClockSecondOnes = Bcd(packet[5], 0);
                _sport.ClockTenthsSecond = Bcd(packet[6], 0);
            }
            else
            {
                // Display mins/seconds.
                _sport.ClockMode = ':';
                // In ':' mode tenths is fixed at '0'.
                _sport.ClockMinutesTens = Bcd(packet[4], 1);
                _sport.ClockMinutesOnes = Bcd(packet[4], 0);
                _sport.ClockSecondTens = Bcd(packet[5], 1);
                _sport.ClockSecondOnes = Bcd(packet[5], 0);
                _sport.ClockTenthsSecond = '0';
            }

            _sport.PlayClockTens = Bcd(packet[7], 1);
            _sport.PlayClockOnes = Bcd(packet[7], 0);

            // Board 0
            if (packet[9] == 17)
            {
                // Bit 0 of byte 11 gives home possession and bit 0 of byte 13 gives guest
                // possession. Guest is checked last, so it wins if both are set; with neither set,
                // the old arrows stay.
                if ((packet[11] & 1) != 0)
                {
                    _sport.HomePossession = '<';
                    _sport.GuestPossession = ' ';
                }
                if ((packet[13] & 1) != 0)
                {
                    _sport.HomePossession = ' ';
                    _sport.GuestPossession = '>';
                }

                _sport.Quarter = Bcd(packet[14], 0);
                // Scores are taken as two digits from bytes 10 and 12.
                _sport.HomeScoreTens = Bcd(packet[10], 1);
                _sport.HomeScoreOnes = Bcd(packet[10], 0);
                _sport.GuestScoreTens = Bcd(packet[12], 1);
                _sport.GuestScoreOnes = Bcd(packet[12], 0);

                _sport.HomeTimeouts = Bcd(packet[19], 1);
                _sport.GuestTimeouts = Bcd(packet[19], 0);
                _sport.ToGoTens = Bcd(packet[17], 1);
                _sport.ToGoOnes = Bcd(packet[17], 0);
                // Down comes from index 0 of byte 18 only, so it is a single digit.
                _sport.Down = Bcd(packet[18], 0);
                _sport.BallOnTens = Bcd(packet[20], 1);
                _sport.BallOnOnes = Bcd(packet[20], 0);
                _sport.Horn = (packet[3] & 128) != 0 ? 'H' : ' ';
            }

            return _sport;
        }
    }
}
