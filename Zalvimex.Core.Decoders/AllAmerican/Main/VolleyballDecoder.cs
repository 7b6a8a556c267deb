/*
 * Updates one Volleyball object from a frame, keeping that object across calls and returning it
 * each time. The match clock is read from every frame. Games won, scores, serve markers, game
 * number, timeouts and per-game scores are read only when byte 9 is 17; otherwise they keep their
 * earlier values. Index 1 of Bcd feeds tens fields and index 0 feeds ones fields.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    /// <inheritdoc cref="IDecoder"/>
    /// <inheritdoc cref="DecoderCommon"/>
    /// <summary>
    ///     Decode all packets for Volleyball.
    /// </summary>
    public class VolleyballDecoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball _sport;
        public VolleyballDecoder()
        {
            _sport = new Volleyball();
        }

        /// <inheritdoc cref="IDecoder.Decode" />
        /// <inheritdoc cref="DecoderCommon" />
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;

            // Clock - Minutes & Seconds.
            if (Util.CharToInt(Bcd(packet[4], 1)) == 0 && Util.CharToInt(Bcd(packet[4], 0)) == 0)
            {
                // Display hundreds/tenths.
                _sport.ClockMode = '.';
                // Zero minutes in byte 4 selects '.' mode with byte 6 as tenths; otherwise minutes
                // come from byte 4 and tenths is '0'.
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
                _sport.ClockMinutesTens = Bcd(packet[4], 1);
                _sport.ClockMinutesOnes = Bcd(packet[4], 0);
                _sport.ClockSecondTens = Bcd(packet[5], 1);
                _sport.ClockSecondOnes = Bcd(packet[5], 0);
                _sport.ClockTenthsSecond = '0';
            }

            // Board 0
            if (packet[9] == 17)
            {
                // Games won are single digits from index 0 of bytes 15 and 16.
                _sport.HomeGamesWon = Bcd(packet[15], 0);
                _sport.HomeScoreTens = Bcd(packet[10], 1);
                _sport.HomeScoreOnes = Bcd(packet[10], 0);
                _sport.GuestGamesWon = Bcd(packet[16], 0);
                _sport.GuestScoreTens = Bcd(packet[12], 1);
                _sport.GuestScoreOnes = Bcd(packet[12], 0);

                // Bit 0 of bytes 11 and 13 sets each side's serve marker independently, so both or
                // neither can show.
                _sport.HomeServe = (packet[11] & 1) != 0 ? '*' : ' ';
                _sport.GuestServe = (packet[13] & 1) != 0 ? '*' : ' ';
                // Set is blanked on every board 0 frame, and the game number comes from byte 14.
                _sport.Set = ' ';
                _sport.Game = Bcd(packet[14], 0);
                _sport.HomeTimeout = Bcd(packet[19], 1);
                _sport.GuestTimeout = Bcd(packet[19], 0);
                // Per-game scores are two-character strings from bytes 20 to 27, alternating home
                // then guest for games 1 to 4; for example, '2' and '5' give "25".
                _sport.HomeScoreGame1 = $"{Bcd(packet[20], 1)}{Bcd(packet[20], 0)}";
                _sport.GuestScoreGame1 = $"{Bcd(packet[21], 1)}{Bcd(packet[21], 0)}";
                _sport.HomeScoreGame2 = $"{Bcd(packet[22], 1)}{Bcd(packet[22], 0)}";
                _sport.GuestScoreGame2 = $"{Bcd(packet[23], 1)}{Bcd(packet[23], 0)}";
                _sport.HomeScoreGame3 = $"{Bcd(packet[24], 1)}{Bcd(packet[24], 0)}";
                _sport.GuestScoreGame3 = $"{Bcd(packet[25], 1)}{Bcd(packet[25], 0)}";
                _sport.HomeScoreGame4 = $"{Bcd(packet[26], 1)}{Bcd(packet[26], 0)}";
                _sport.GuestScoreGame4 = $"{Bcd(packet[27], 1)}{Bcd(packet[27], 0)}";
            }

            return _sport;
        }
    }
}
