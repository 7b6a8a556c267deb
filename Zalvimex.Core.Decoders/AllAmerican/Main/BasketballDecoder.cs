/*
 * Updates one Basketball object from a frame, keeping that object across calls and returning it
 * each time. The game clock and shot clock are read from every frame. Possession, bonus flags,
 * period, scores, fouls, timeouts and horn are read only when byte 9 is 17; otherwise they keep
 * their earlier values. Index 1 of Bcd feeds tens fields and index 0 feeds ones fields.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    /// <inheritdoc cref="IDecoder"/>
    /// <inheritdoc cref="DecoderCommon"/>
    /// <summary>
    ///     Decode all packets for basketball.
    /// </summary>
    public class BasketballDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;
        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        /// <inheritdoc cref="IDecoder"/>
        /// <inheritdoc cref="DecoderCommon"/>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // Clock - Minutes & Seconds.
            if (Util.CharToInt(Bcd(packet[4], 1)) == 0 && Util.CharToInt(Bcd(packet[4], 0)) == 0)
            {
                // Display hundreds/tenths.
                _sport.ClockMode = '.';
                // Minutes are forced to '0' and byte 6 supplies tenths. For example, if byte 5
                // yields '4','5' and byte 6 yields '3', the fields read 0,0,4,5 and 3 under mode
                // '.'.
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
                // Otherwise tenths is fixed at '0' and byte 4 supplies minutes.
                _sport.ClockMinutesTens = Bcd(packet[4], 1);
                _sport.ClockMinutesOnes = Bcd(packet[4], 0);
                _sport.ClockSecondTens = Bcd(packet[5], 1);
                _sport.ClockSecondOnes = Bcd(packet[5], 0);
                _sport.ClockTenthsSecond = '0';
            }

            _sport.ShotClockSecondTens = Bcd(packet[7], 1); // Basketball, Soccer
            _sport.ShotClockSecondOnes = Bcd(packet[7], 0); // Basketball, Soccer

            // Board 0.
            if (packet[9] == 17)
            {
                // Bit 0 of byte 11 or byte 13 marks home or guest possession. The guest test runs
                // second, so it wins when both bits are set; with neither set, the previous arrows
                // stay.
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
                _sport.HomeBonus = (packet[11] & 8) != 0 ? 'B' : ' ';
                _sport.GuestBonus = (packet[13] & 8) != 0 ? 'B' : ' ';
                _sport.HomeDoubleBonus = (packet[11] & 16) != 0 ? 'B' : ' ';
                _sport.GuestDoubleBonus = (packet[13] & 16) != 0 ? 'B' : ' ';
                _sport.Period = Bcd(packet[14], 1);
                // Any bit of mask 134 set in the team's flag byte gives a hundreds digit of '1',
                // otherwise '0', so the hundreds digit never exceeds 1.
                _sport.HomeScoreHundreds = (packet[11] & 134) != 0 ? '1' : '0';
                _sport.HomeScoreTens = Bcd(packet[10], 1);
                _sport.HomeScoreOnes = Bcd(packet[10], 0);
                _sport.GuestScoreHundreds = (packet[13] & 134) != 0 ? '1' : '0';
                _sport.GuestScoreTens = Bcd(packet[12], 1);
                _sport.GuestScoreOnes = Bcd(packet[12], 0);
                _sport.Period = Bcd(packet[14], 0);

                _sport.HomeFoulTens = Bcd(packet[15], 1);
                _sport.HomeFoulOnes = Bcd(packet[15], 0);
                _sport.GuestFoulTens = Bcd(packet[16], 1);
                _sport.GuestFoulOnes = Bcd(packet[16], 0);
                _sport.FoulPlayerTens = Bcd(packet[17], 1);
                _sport.FoulPlayerOnes = Bcd(packet[17], 0);
                _sport.FoulPlayerNumberOfFouls = Bcd(packet[18], 0);
                _sport.HomeTimeouts = Bcd(packet[19], 1);
                _sport.GuestTimeouts = Bcd(packet[19], 0);
                // The horn is only updated on board 0 frames, from bit 7 (128) of byte 3.
                _sport.Horn = (packet[3] & 128) != 0 ? 'H' : ' ';
            }

            return _sport;
        }
    }
}
