/*
 * Decodes standard hockey packets into SportType, updating only when byte 1 is 't'. SetClock runs
 * first, then scores, shots on goal, period and two five-byte penalty slots per team are copied
 * through OESAscii. Goal, timeout, horn, pop-up and third-slot penalty fields are reset on each
 * 't' packet. Shots share the ISC85X offsets at bytes 11 to 14, but penalties begin at 19, so
 * bytes 15 to 18 are unread.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class HockeyStandardDecoder : OESDecoderBase<HockeyLacrosse>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Hockey;
            // The highest byte read after this check is 38, so a 't' packet must hold at least 39
            // bytes. Other packets get only EventId.
            if (packet[1] == 't')
            {
                SetClock(packet);
                SportType.HomeScoreTens = OESAscii(packet[7]);
                SportType.HomeScoreOnes = OESAscii(packet[8]);
                // These indicators and pop-ups are reset each time rather than decoded, so values
                // set on them elsewhere do not survive a 't' packet.
                SportType.HomeGoal = ' ';
                SportType.GuestScoreTens = OESAscii(packet[9]);
                SportType.GuestScoreOnes = OESAscii(packet[10]);
                SportType.GuestGoal = ' ';
                SportType.HomeTimeOut = ' ';
                SportType.GuestTimeOut = ' ';
                SportType.HomePlayerPopUp = null;
                SportType.GuestPlayerPopUp = null;
                // Shots on goal come from bytes 11–14, the same offsets the ISC85X decoder uses.
                SportType.HomeShotOnGoalTens = OESAscii(packet[11]);
                SportType.HomeShotOnGoalOnes = OESAscii(packet[12]);
                SportType.GuestShotOnGoalTens = OESAscii(packet[13]);
                SportType.GuestShotOnGoalOnes = OESAscii(packet[14]);
                SportType.Period = OESAscii(packet[6]);
                SportType.Horn = ' ';
                // Penalty slots start at 19 (home 1), 24 (home 2), 29 (guest 1) and 34 (guest 2),
                // five bytes each: number tens, number ones, minutes ones, seconds tens, seconds
                // ones. E.g. guest slot 2 seconds ones is 34 + 4 = 38, the last byte read. Minutes
                // tens is fixed at blank, so at most one minute digit shows.
                SportType.HomePenaltyPlayer1Tens = OESAscii(packet[19]);
                SportType.HomePenaltyPlayer1Ones = OESAscii(packet[20]);
                SportType.HomePenaltyPlayer1ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer1ClockMinutesOnes = OESAscii(packet[21]);
                SportType.HomePenaltyPlayer1ClockSecondTens = OESAscii(packet[22]);
                SportType.HomePenaltyPlayer1ClockSecondOnes = OESAscii(packet[23]);
                SportType.HomePenaltyPlayer2Tens = OESAscii(packet[24]);
                SportType.HomePenaltyPlayer2Ones = OESAscii(packet[25]);
                SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer2ClockMinutesOnes = OESAscii(packet[26]);
                SportType.HomePenaltyPlayer2ClockSecondTens = OESAscii(packet[27]);
                SportType.HomePenaltyPlayer2ClockSecondOnes = OESAscii(packet[28]);
                // No packet bytes feed a third penalty slot; both teams' third slots are blanked
                // on each 't' packet.
                SportType.HomePenaltyPlayer3Tens = ' ';
                SportType.HomePenaltyPlayer3Ones = ' ';
                SportType.HomePenaltyPlayer3ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer3ClockMinutesOnes = ' ';
                SportType.HomePenaltyPlayer3ClockSecondTens = ' ';
                SportType.HomePenaltyPlayer3ClockSecondOnes = ' ';
                SportType.GuestPenaltyPlayer1Tens = OESAscii(packet[29]);
                SportType.GuestPenaltyPlayer1Ones = OESAscii(packet[30]);
                SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer1ClockMinutesOnes = OESAscii(packet[31]);
                SportType.GuestPenaltyPlayer1ClockSecondTens = OESAscii(packet[32]);
                SportType.GuestPenaltyPlayer1ClockSecondOnes = OESAscii(packet[33]);
                SportType.GuestPenaltyPlayer2Tens = OESAscii(packet[34]);
                SportType.GuestPenaltyPlayer2Ones = OESAscii(packet[35]);
                SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer2ClockMinutesOnes = OESAscii(packet[36]);
                SportType.GuestPenaltyPlayer2ClockSecondTens = OESAscii(packet[37]);
                SportType.GuestPenaltyPlayer2ClockSecondOnes = OESAscii(packet[38]);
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
