/*
 * Decodes hockey packets into the HockeyLacrosse state in SportType, updating only when byte 1 is
 * 't'. SetClock runs first, then scores, shots on goal, period and two penalty slots per team are
 * copied through OESAscii. Goal, timeout, horn, pop-up and third-slot penalty fields are reset to
 * blank or null on each 't' packet. Shots on goal sit at bytes 11 to 14, and penalties follow at
 * 17 to 36, leaving bytes 15 and 16 unread.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class HockeyISC85XDecoder : OESDecoderBase<HockeyLacrosse>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Hockey;
            // The highest byte read after this check is 36, so a 't' packet must hold at least 37
            // bytes. Any other packet returns SportType with only EventId written.
            if (packet[1] == 't')
            {
                SetClock(packet);
                SportType.HomeScoreTens = OESAscii(packet[7]);
                SportType.HomeScoreOnes = OESAscii(packet[8]);
                // Goal, timeout and horn indicators are overwritten with blanks and the pop-ups
                // with null on every 't' packet, so any value set elsewhere is cleared here.
                SportType.HomeGoal = ' ';
                SportType.GuestScoreTens = OESAscii(packet[9]);
                SportType.GuestScoreOnes = OESAscii(packet[10]);
                SportType.GuestGoal = ' ';
                SportType.HomeTimeOut = ' ';
                SportType.GuestTimeOut = ' ';
                SportType.HomePlayerPopUp = null;
                SportType.GuestPlayerPopUp = null;
                SportType.HomeShotOnGoalTens = OESAscii(packet[11]);
                SportType.HomeShotOnGoalOnes = OESAscii(packet[12]);
                SportType.GuestShotOnGoalTens = OESAscii(packet[13]);
                SportType.GuestShotOnGoalOnes = OESAscii(packet[14]);
                SportType.Period = OESAscii(packet[6]);
                SportType.Horn = ' ';
                // Each penalty slot takes five consecutive bytes: player number tens, player
                // number ones, minutes ones, seconds tens and seconds ones. Minutes tens is fixed
                // at blank, so a penalty time shows at most one minute digit. Slots start at 17,
                // 22, 27 and 32; e.g. home slot 2 starts at 17 + 5 = 22.
                SportType.HomePenaltyPlayer1Tens = OESAscii(packet[17]);
                SportType.HomePenaltyPlayer1Ones = OESAscii(packet[18]);
                SportType.HomePenaltyPlayer1ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer1ClockMinutesOnes = OESAscii(packet[19]);
                SportType.HomePenaltyPlayer1ClockSecondTens = OESAscii(packet[20]);
                SportType.HomePenaltyPlayer1ClockSecondOnes = OESAscii(packet[21]);
                SportType.HomePenaltyPlayer2Tens = OESAscii(packet[22]);
                SportType.HomePenaltyPlayer2Ones = OESAscii(packet[23]);
                SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer2ClockMinutesOnes = OESAscii(packet[24]);
                SportType.HomePenaltyPlayer2ClockSecondTens = OESAscii(packet[25]);
                SportType.HomePenaltyPlayer2ClockSecondOnes = OESAscii(packet[26]);
                // Only two slots per team come from the packet; the third is cleared to blanks for
                // both teams.
                SportType.HomePenaltyPlayer3Tens = ' ';
                SportType.HomePenaltyPlayer3Ones = ' ';
                SportType.HomePenaltyPlayer3ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer3ClockMinutesOnes = ' ';
                SportType.HomePenaltyPlayer3ClockSecondTens = ' ';
                SportType.HomePenaltyPlayer3ClockSecondOnes = ' ';
                SportType.GuestPenaltyPlayer1Tens = OESAscii(packet[27]);
                SportType.GuestPenaltyPlayer1Ones = OESAscii(packet[28]);
                SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer1ClockMinutesOnes = OESAscii(packet[29]);
                SportType.GuestPenaltyPlayer1ClockSecondTens = OESAscii(packet[30]);
                SportType.GuestPenaltyPlayer1ClockSecondOnes = OESAscii(packet[31]);
                SportType.GuestPenaltyPlayer2Tens = OESAscii(packet[32]);
                SportType.GuestPenaltyPlayer2Ones = OESAscii(packet[33]);
                SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer2ClockMinutesOnes = OESAscii(packet[34]);
                SportType.GuestPenaltyPlayer2ClockSecondTens = OESAscii(packet[35]);
                SportType.GuestPenaltyPlayer2ClockSecondOnes = OESAscii(packet[36]);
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
