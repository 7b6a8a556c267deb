/*
 * Updates one HockeyLacrosse object from a frame, keeping that object across calls and returning
 * it each time. The game and shot clocks are read from every frame. Byte 9 then selects a block:
 * 17 carries period, horn, scores, timeouts, saves and shots on goal, while 34 carries two penalty
 * slots per side. Any other value leaves both groups as they were. The two blocks read the same
 * bytes 10 to 21 with different meanings. Index 1 of Bcd feeds tens fields and index 0 feeds ones
 * fields.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    /// <inheritdoc cref="IDecoder"/>
    /// <inheritdoc cref="DecoderCommon"/>
    /// <summary>
    ///     Decode all packets for hockey and lacrosse.
    /// </summary>
    public class HockeyDecoder : DecoderCommon, IDecoder
    {
        private readonly HockeyLacrosse _sport;

        public HockeyDecoder()
        {
            _sport = new HockeyLacrosse();
        }

        /// <inheritdoc cref="IDecoder.Decode" />
        /// <inheritdoc cref="DecoderCommon" />
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Hockey;

            // Clock - Minutes & Seconds.
            if (Util.CharToInt(Bcd(packet[4], 1)) == 0 && Util.CharToInt(Bcd(packet[4], 0)) == 0)
            {
                // Display hundreds/tenths.
                _sport.ClockMode = '.';
                // Zero minutes selects '.' mode: minutes become '0' and byte 6 gives tenths.
                // Otherwise tenths is '0' and byte 4 gives minutes.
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

            // The shot clock is updated on every frame, whatever byte 9 holds.
            _sport.ShotClockTens = Bcd(packet[7], 1); // Hockey, Lacrosse.
            _sport.ShotClockOnes = Bcd(packet[7], 0); // Hockey, Lacrosse.

            // Board 0
            if (packet[9] == 17)
            {
                _sport.Period = Bcd(packet[14], 0);
                _sport.Horn = (packet[3] & 128) != 0 ? 'H' : ' ';

                _sport.HomeScoreTens = Bcd(packet[10], 1);
                _sport.HomeScoreOnes = Bcd(packet[10], 0);
                _sport.GuestScoreTens = Bcd(packet[12], 1);
                _sport.GuestScoreOnes = Bcd(packet[12], 0);
                _sport.HomeTimeOut = Bcd(packet[19], 1);
                _sport.GuestTimeOut = Bcd(packet[19], 0);
                // Saves are two-character strings joining the tens and ones results; for example,
                // '1' and '7' give "17".
                _sport.HomeSaves = $"{Bcd(packet[20], 1)}{Bcd(packet[20], 0)}";
                _sport.GuestSaves = $"{Bcd(packet[21], 1)}{Bcd(packet[21], 0)}";
                // Shots on goal use bytes 15 and 16, which hold penalty data in board 1 frames.
                _sport.HomeShotOnGoalTens = Bcd(packet[15], 1);
                _sport.HomeShotOnGoalOnes = Bcd(packet[15], 0);
                _sport.GuestShotOnGoalTens = Bcd(packet[16], 1);
                _sport.GuestShotOnGoalOnes = Bcd(packet[16], 0);
            }

            // Board 1
            if (packet[9] == 34)
            {
                // Player 1
                _sport.HomePenaltyPlayer1Tens = Bcd(packet[12], 1);
                // Each penalty slot is a three-byte group of minutes, seconds, then player number,
                // so home player 1 uses bytes 10, 11 and 12.
                _sport.HomePenaltyPlayer1Ones = Bcd(packet[12], 0);
                _sport.HomePenaltyPlayer1ClockMinutesTens = Bcd(packet[10], 1);
                _sport.HomePenaltyPlayer1ClockMinutesOnes = Bcd(packet[10], 0);
                _sport.HomePenaltyPlayer1ClockSecondTens = Bcd(packet[11], 1);
                _sport.HomePenaltyPlayer1ClockSecondOnes = Bcd(packet[11], 0);

                // Player 2
                _sport.HomePenaltyPlayer2Tens = Bcd(packet[15], 1);
                // Home player 2 follows the same layout in bytes 13, 14 and 15.
                _sport.HomePenaltyPlayer2Ones = Bcd(packet[15], 0);
                _sport.HomePenaltyPlayer2ClockMinutesTens = Bcd(packet[13], 1);
                _sport.HomePenaltyPlayer2ClockMinutesOnes = Bcd(packet[13], 0);
                _sport.HomePenaltyPlayer2ClockSecondTens = Bcd(packet[14], 1);
                _sport.HomePenaltyPlayer2ClockSecondOnes = Bcd(packet[14], 0);

                // Player 3
                _sport.HomePenaltyPlayer3Tens = ' '; //Not widely used.
                // The third home slot has no bytes in the frame and is blanked with spaces on
                // every board 1 frame.
                _sport.HomePenaltyPlayer3Ones = ' '; //Not widely used.
                _sport.HomePenaltyPlayer3ClockMinutesTens = ' '; //Not widely used.
                _sport.HomePenaltyPlayer3ClockMinutesOnes = ' '; //Not widely used.
                _sport.HomePenaltyPlayer3ClockSecondTens = ' '; //Not widely used.
                _sport.HomePenaltyPlayer3ClockSecondOnes = ' '; //Not widely used.

                // Player 1
                _sport.GuestPenaltyPlayer1Tens = Bcd(packet[18], 1);
                // Guest player 1 reads bytes 16, 17 and 18 in the same minutes, seconds, number
                // order.
                _sport.GuestPenaltyPlayer1Ones = Bcd(packet[18], 0);
                _sport.GuestPenaltyPlayer1ClockMinutesTens = Bcd(packet[16], 1);
                _sport.GuestPenaltyPlayer1ClockMinutesOnes = Bcd(packet[16], 0);
                _sport.GuestPenaltyPlayer1ClockSecondTens = Bcd(packet[17], 1);
                _sport.GuestPenaltyPlayer1ClockSecondOnes = Bcd(packet[17], 0);

                // Player 2
                _sport.GuestPenaltyPlayer2Tens = Bcd(packet[21], 1);
                // Guest player 2 reads bytes 19, 20 and 21, the highest bytes this decoder reads.
                _sport.GuestPenaltyPlayer2Ones = Bcd(packet[21], 0);
                _sport.GuestPenaltyPlayer2ClockMinutesTens = Bcd(packet[19], 1);
                _sport.GuestPenaltyPlayer2ClockMinutesOnes = Bcd(packet[19], 0);
                _sport.GuestPenaltyPlayer2ClockSecondTens = Bcd(packet[20], 1);
                _sport.GuestPenaltyPlayer2ClockSecondOnes = Bcd(packet[20], 0);

                // Player 3
                _sport.GuestPenaltyPlayer3Tens = ' '; //Not widely used.
                // Guest slot 3 is blanked the same way as the home one.
                _sport.GuestPenaltyPlayer3Ones = ' '; //Not widely used.
                _sport.GuestPenaltyPlayer3ClockMinutesTens = ' '; //Not widely used.
                _sport.GuestPenaltyPlayer3ClockMinutesOnes = ' '; //Not widely used.
                _sport.GuestPenaltyPlayer3ClockSecondTens = ' '; //Not widely used.
                _sport.GuestPenaltyPlayer3ClockSecondOnes = ' '; //Not widely used.
            }

            // Fields from whichever block was not sent keep their earlier values in the returned
            // object.
            return _sport;
        }
    }
}
