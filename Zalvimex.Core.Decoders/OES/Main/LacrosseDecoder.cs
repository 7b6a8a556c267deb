/*
 * Decodes an OES lacrosse packet into the shared HockeyLacrosse object that OESDecoderBase owns.
 * The clock comes from SetClock (bytes 2-5), the period from byte 6 and the scores from bytes
 * 7-10. Shots on goal come from bytes 18-21, and four penalty slots of five bytes each fill bytes
 * 22-41. The shot clock comes from bytes 42-43. Every character passes through OESAscii, so ':'
 * and conversion failures become blanks. Byte 1 is not checked, and the packet must reach index
 * 43.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class LacrosseDecoder : OESDecoderBase<HockeyLacrosse>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Lacrosse;
            SetClock(packet);
            // The shot clock is written before the scores; the order has no effect because every
            // field comes from a fixed index.
            SportType.ShotClockTens = OESAscii(packet[42]);
            SportType.ShotClockOnes = OESAscii(packet[43]);
            SportType.HomeScoreTens = OESAscii(packet[7]);
            SportType.HomeScoreOnes = OESAscii(packet[8]);
            SportType.GuestScoreTens = OESAscii(packet[9]);
            SportType.GuestScoreOnes = OESAscii(packet[10]);
            SportType.Period = OESAscii(packet[6]);
            SportType.HomeShotOnGoalTens = OESAscii(packet[18]);
            SportType.HomeShotOnGoalOnes = OESAscii(packet[19]);
            SportType.GuestShotOnGoalTens = OESAscii(packet[20]);
            SportType.GuestShotOnGoalOnes = OESAscii(packet[21]);
            // Each penalty slot is the player number's tens and ones, then one minutes digit and
            // two seconds digits. The minutes tens is always blank because only one minutes digit
            // is sent.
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
            // The third penalty slots are never written here, so they keep whatever the shared
            // object already held.
            return SportType;
        }
    }
}
