/*
 * Copies a ZalviMex water polo packet, converted to characters, onto SportType. Clock, shot clock,
 * period, timeout clock, scores and timeouts come from single characters, the team names from two
 * 8-character runs, and four penalty slots from 6-character blocks. The status characters at 116
 * and 117 are read last, so the array needs at least 118 entries.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
    public class WaterPoloDecoder : ZalviMexDecoderBase<WaterPolo>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.WaterPolo;
            var data = Util.Bytes2Chars(packet);
            // The main clock digits sit in pairs at 2–3, 5–6 and 8–9; indices 4 and 7 between them
            // are not read.
            SportType.ClockMinutesTens = data[2];
            SportType.ClockMinutesOnes = data[3];
            SportType.ClockSecondTens = data[5];
            SportType.ClockSecondOnes = data[6];
            SportType.ClockTenthsSecond = data[8];
            SportType.ClockHundreths = data[9];
            SportType.ShotClockTens = data[10];
            SportType.ShotClockOnes = data[11];
            SportType.Period = data[12];
            // The timeout clock has one minutes digit at 13, then seconds at 15 and 16, skipping
            // 14.
            SportType.TimeoutMinutesOnes = data[13];
            SportType.TimeoutSecondsTens = data[15];
            SportType.TimeoutSecondsOnes = data[16];
            // Guest fields come before home here: guest score and timeouts at 17 to 19, home at 20
            // to 22.
            SportType.GuestScoreTens = data[17];
            SportType.GuestScoreOnes = data[18];
            SportType.GuestTimeouts = data[19];
            SportType.HomeScoreTens = data[20];
            SportType.HomeScoreOnes = data[21];
            SportType.HomeTimeouts = data[22];
            SportType.HomeTeamName = GetStringValue(data, 23, 8);
            SportType.GuestTeamName = GetStringValue(data, 31, 8);
            // Penalty slots are six characters each, two for the player and four for the clock
            // digits, and start at 39, 45, 51 and 57 for home 1, home 2, guest 1 and guest 2.
            SportType.HomePenaltyPlayer1Tens = data[39];
            SportType.HomePenaltyPlayer1Ones = data[40];
            SportType.HomePenaltyPlayer1ClockMinutesTens = data[41];
            SportType.HomePenaltyPlayer1ClockMinutesOnes = data[42];
            SportType.HomePenaltyPlayer1ClockSecondTens = data[43];
            SportType.HomePenaltyPlayer1ClockSecondOnes = data[44];
            SportType.HomePenaltyPlayer2Tens = data[45];
            SportType.HomePenaltyPlayer2Ones = data[46];
            SportType.HomePenaltyPlayer2ClockMinutesTens = data[47];
            SportType.HomePenaltyPlayer2ClockMinutesOnes = data[48];
            SportType.HomePenaltyPlayer2ClockSecondTens = data[49];
            SportType.HomePenaltyPlayer2ClockSecondOnes = data[50];
            SportType.GuestPenaltyPlayer1Tens = data[51];
            SportType.GuestPenaltyPlayer1Ones = data[52];
            SportType.GuestPenaltyPlayer1ClockMinutesTens = data[53];
            SportType.GuestPenaltyPlayer1ClockMinutesOnes = data[54];
            SportType.GuestPenaltyPlayer1ClockSecondTens = data[55];
            SportType.GuestPenaltyPlayer1ClockSecondOnes = data[56];
            SportType.GuestPenaltyPlayer2Tens = data[57];
            SportType.GuestPenaltyPlayer2Ones = data[58];
            SportType.GuestPenaltyPlayer2ClockMinutesTens = data[59];
            SportType.GuestPenaltyPlayer2ClockMinutesOnes = data[60];
            SportType.GuestPenaltyPlayer2ClockSecondTens = data[61];
            SportType.GuestPenaltyPlayer2ClockSecondOnes = data[62];
            SportType.InternalClockStatus = data[116];
            SportType.ClockMode = data[117];

            return SportType;
        }
    }
}
