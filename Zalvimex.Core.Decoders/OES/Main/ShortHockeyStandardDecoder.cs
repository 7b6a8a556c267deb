/*
 * Decodes an OES short hockey packet into the shared HockeyLacrosse object. The clock comes from
 * SetClock, the period from byte 6 and the scores from bytes 7-10. Shots on goal come from bytes
 * 11-14, then penalty times for two home slots (bytes 19-24) and two guest slots (bytes 25-30).
 * Fields this format does not carry are reset on every call, so nothing from an earlier packet
 * lingers: goals, timeouts, horn, penalty player numbers, minutes tens and the third penalty
 * slots. Byte 1 is not checked, bytes 15-18 are not read, and the packet must reach index 30.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class ShortHockeyStandardDecoder : OESDecoderBase<HockeyLacrosse>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Hockey;
            SetClock(packet);
            SportType.HomeScoreTens = OESAscii(packet[7]);
            SportType.HomeScoreOnes = OESAscii(packet[8]);
            SportType.HomeGoal = ' ';
            SportType.GuestScoreTens = OESAscii(packet[9]);
            SportType.GuestScoreOnes = OESAscii(packet[10]);
            SportType.GuestGoal = ' ';
            SportType.HomeTimeOut = ' ';
            SportType.GuestTimeOut = ' ';
            // The pop-ups are cleared to null, not to a blank, so anything reading them must
            // handle null.
            SportType.HomePlayerPopUp = null;
            SportType.GuestPlayerPopUp = null;
            SportType.HomeShotOnGoalTens = OESAscii(packet[11]);
            SportType.HomeShotOnGoalOnes = OESAscii(packet[12]);
            SportType.GuestShotOnGoalTens = OESAscii(packet[13]);
            SportType.GuestShotOnGoalOnes = OESAscii(packet[14]);
            SportType.Period = OESAscii(packet[6]);
            SportType.Horn = ' ';
            // Each penalty slot sends three bytes: minutes, seconds tens and seconds ones. For
            // example, '2', '0', '0' fill minutes ones '2' and seconds '0', '0', while the player
            // number and minutes tens are blanked.
            SportType.HomePenaltyPlayer1Tens = ' ';
            SportType.HomePenaltyPlayer1Ones = ' ';
            SportType.HomePenaltyPlayer1ClockMinutesTens = ' ';
            SportType.HomePenaltyPlayer1ClockMinutesOnes = OESAscii(packet[19]);
            SportType.HomePenaltyPlayer1ClockSecondTens = OESAscii(packet[20]);
            SportType.HomePenaltyPlayer1ClockSecondOnes = OESAscii(packet[21]);
            SportType.HomePenaltyPlayer2Tens = ' ';
            SportType.HomePenaltyPlayer2Ones = ' ';
            SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
            SportType.HomePenaltyPlayer2ClockMinutesOnes = OESAscii(packet[22]);
            SportType.HomePenaltyPlayer2ClockSecondTens = OESAscii(packet[23]);
            SportType.HomePenaltyPlayer2ClockSecondOnes = OESAscii(packet[24]);
            // The third slot has no bytes in this format and is fully blanked.
            SportType.HomePenaltyPlayer3Tens = ' ';
            SportType.HomePenaltyPlayer3Ones = ' ';
            SportType.HomePenaltyPlayer3ClockMinutesTens = ' ';
            SportType.HomePenaltyPlayer3ClockMinutesOnes = ' ';
            SportType.HomePenaltyPlayer3ClockSecondTens = ' ';
            SportType.HomePenaltyPlayer3ClockSecondOnes = ' ';
            SportType.GuestPenaltyPlayer1Tens = ' ';
            SportType.GuestPenaltyPlayer1Ones = ' ';
            SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
            SportType.GuestPenaltyPlayer1ClockMinutesOnes = OESAscii(packet[25]);
            SportType.GuestPenaltyPlayer1ClockSecondTens = OESAscii(packet[26]);
            SportType.GuestPenaltyPlayer1ClockSecondOnes = OESAscii(packet[27]);
            SportType.GuestPenaltyPlayer2Tens = ' ';
            SportType.GuestPenaltyPlayer2Ones = ' ';
            SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
            SportType.GuestPenaltyPlayer2ClockMinutesOnes = OESAscii(packet[28]);
            SportType.GuestPenaltyPlayer2ClockSecondTens = OESAscii(packet[29]);
            SportType.GuestPenaltyPlayer2ClockSecondOnes = OESAscii(packet[30]);
            SportType.GuestPenaltyPlayer3Tens = ' ';
            SportType.GuestPenaltyPlayer3Ones = ' ';
            SportType.GuestPenaltyPlayer3ClockMinutesTens = ' ';
            SportType.GuestPenaltyPlayer3ClockMinutesOnes = ' ';
            SportType.GuestPenaltyPlayer3ClockSecondTens = ' ';
            SportType.GuestPenaltyPlayer3ClockSecondOnes = ' ';
            return SportType;
        }
    }
}
