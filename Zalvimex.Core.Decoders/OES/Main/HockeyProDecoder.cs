/*
 * Decodes pro hockey packets into SportType, with the same field set and 't' gate as the other
 * hockey decoders; only the shots-on-goal and penalty offsets differ. SetClock runs first, then
 * scores, period, shots on goal and two five-byte penalty slots per team are copied through
 * OESAscii. Goal, timeout, horn, pop-up and third-slot fields are reset each time. Shots come from
 * bytes 18 to 21 and penalties from 22 to 41, so bytes 11 to 17 are never read.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class HockeyProDecoder : OESDecoderBase<HockeyLacrosse>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Hockey;
            // Byte 41 is the last one read, so a 't' packet must hold at least 42 bytes. For other
            // packets only EventId is written.
            if (packet[1] == 't')
            {
                SetClock(packet);
                SportType.HomeScoreTens = OESAscii(packet[7]);
                SportType.HomeScoreOnes = OESAscii(packet[8]);
                // Goal, timeout, horn and pop-up fields are reset rather than read, so anything
                // set on them elsewhere is cleared by each 't' packet.
                SportType.HomeGoal = ' ';
                SportType.GuestScoreTens = OESAscii(packet[9]);
                SportType.GuestScoreOnes = OESAscii(packet[10]);
                SportType.GuestGoal = ' ';
                SportType.HomeTimeOut = ' ';
                SportType.GuestTimeOut = ' ';
                SportType.HomePlayerPopUp = null;
                SportType.GuestPlayerPopUp = null;
                // Shots on goal sit at bytes 18–21 in this layout, while the ISC85X and standard
                // hockey decoders read them from 11–14.
                SportType.HomeShotOnGoalTens = OESAscii(packet[18]);
                SportType.HomeShotOnGoalOnes = OESAscii(packet[19]);
                SportType.GuestShotOnGoalTens = OESAscii(packet[20]);
                SportType.GuestShotOnGoalOnes = OESAscii(packet[21]);
                SportType.Period = OESAscii(packet[6]);
                SportType.Horn = ' ';
                // Penalty slots start at 22 (home 1), 27 (home 2), 32 (guest 1) and 37 (guest 2),
                // five bytes each: number tens, number ones, minutes ones, seconds tens, seconds
                // ones. E.g. guest slot 2 seconds ones is 37 + 4 = 41. Minutes tens is fixed at
                // blank.
                SportType.HomePenaltyPlayer1Tens = OESAscii(packet[22]);
                SportType.HomePenaltyPlayer1Ones = OESAscii(packet[23]);
                SportType.HomePenaltyPlayer1ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer1ClockMinutesOnes = OESAscii(packet[24]);
                SportType.HomePenaltyPlayer1ClockSecondTens = OESAscii(packet[25]);
                SportType.HomePenaltyPlayer1ClockSecondOnes = OESAscii(packet[26]);
                SportType.HomePenaltyPlayer2Tens = OESAscii(packet[27]);
                SportType.HomePenaltyPlayer2Ones = OESAscii(packet[28]);
                SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer2ClockMinutesOnes = OESAscii(packet[29]);
                SportType.HomePenaltyPlayer2ClockSecondTens = OESAscii(packet[30]);
                SportType.HomePenaltyPlayer2ClockSecondOnes = OESAscii(packet[31]);
                // The packet has no bytes for a third penalty slot, so it is blanked for both
                // teams.
                SportType.HomePenaltyPlayer3Tens = ' ';
                SportType.HomePenaltyPlayer3Ones = ' ';
                SportType.HomePenaltyPlayer3ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer3ClockMinutesOnes = ' ';
                SportType.HomePenaltyPlayer3ClockSecondTens = ' ';
                SportType.HomePenaltyPlayer3ClockSecondOnes = ' ';
                SportType.GuestPenaltyPlayer1Tens = OESAscii(packet[32]);
                SportType.GuestPenaltyPlayer1Ones = OESAscii(packet[33]);
                SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer1ClockMinutesOnes = OESAscii(packet[34]);
                SportType.GuestPenaltyPlayer1ClockSecondTens = OESAscii(packet[35]);
                SportType.GuestPenaltyPlayer1ClockSecondOnes = OESAscii(packet[36]);
                SportType.GuestPenaltyPlayer2Tens = OESAscii(packet[37]);
                SportType.GuestPenaltyPlayer2Ones = OESAscii(packet[38]);
                SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer2ClockMinutesOnes = OESAscii(packet[39]);
                SportType.GuestPenaltyPlayer2ClockSecondTens = OESAscii(packet[40]);
                SportType.GuestPenaltyPlayer2ClockSecondOnes = OESAscii(packet[41]);
                SportType.GuestPenaltyPlayer3Tens = ' ';
                SportType.GuestPenaltyPlayer3Ones = ' ';
                SportType.GuestPenaltyPlayer3ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer3ClockMinutesOnes = ' ';
                SportType.GuestPenaltyPlayer3ClockSecondTens = ' ';
                SportType.GuestPenaltyPlayer3ClockSecondOnes = ' ';
            }
            return SportType;
        }
    }
}
