/*
 * Decodes an Eversan hockey packet into the HockeyLacrosse object created in the constructor.
 * Every call overwrites that object in place, so callers read the same instance after each decode.
 * Only a packet whose first byte is 0x83 changes the fields; any other type sets EventId alone and
 * leaves earlier values standing. Each field is one packet byte passed through EversanAscii at a
 * fixed offset, and the game clock changes format depending on whether both of its minute digits
 * are '0'.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Common
{
    public class EversanHockeyBaseDecoder: DecoderCommon
    {
        /// <summary>
        /// Created once per decoder and reused, so values from an earlier packet persist until a
        /// later 0x83 packet overwrites them.
        /// </summary>
        protected readonly HockeyLacrosse SportType;

        public EversanHockeyBaseDecoder()
        {
            SportType = new HockeyLacrosse();
        }

        public void DecodeHockey(byte[] packet)
        {
            SportType.EventId = EventType.Hockey;
            // The 0x83 branch reads up to packet[49], so a shorter packet of this type throws
            // IndexOutOfRangeException to the caller.
            if (packet[0] == 0x83)
            {
                // When either minute digit is not '0', the clock shows minutes:seconds and forces
                // tenths to '0'; for example, bytes 6–9 decoding to '1','2','3','4' give 12:34.
                if (EversanAscii(packet[6]) != '0' || EversanAscii(packet[7]) != '0')
                {
                    SportType.ClockMode = ':';
                    SportType.ClockMinutesTens = EversanAscii(packet[6]);
                    SportType.ClockMinutesOnes = EversanAscii(packet[7]);
                    SportType.ClockSecondTens = EversanAscii(packet[8]);
                    SportType.ClockSecondOnes = EversanAscii(packet[9]);
                    SportType.ClockTenthsSecond = '0';
                }
                else
                {
                    // Under one minute the clock shows seconds.tenths: minutes become '00', and
                    // bytes 8–10 decoding to '4','5','7' give 45.7.
                    SportType.ClockMode = '.';
                    SportType.ClockMinutesTens = '0';
                    SportType.ClockMinutesOnes = '0';
                    SportType.ClockSecondTens = EversanAscii(packet[8]);
                    SportType.ClockSecondOnes = EversanAscii(packet[9]);
                    SportType.ClockTenthsSecond = EversanAscii(packet[10]);
                }

                SportType.HomeScoreTens = EversanAscii(packet[13]);
                SportType.HomeScoreOnes = EversanAscii(packet[14]);
                SportType.GuestScoreTens = EversanAscii(packet[17]);
                SportType.GuestScoreOnes = EversanAscii(packet[18]);
                SportType.Period = EversanAscii(packet[15]);
                SportType.HomeShotOnGoalTens = EversanAscii(packet[22]);
                SportType.HomeShotOnGoalOnes = EversanAscii(packet[23]);
                SportType.GuestShotOnGoalTens = EversanAscii(packet[24]);
                SportType.GuestShotOnGoalOnes = EversanAscii(packet[25]);
                SportType.HomePenaltyPlayer1Tens = EversanAscii(packet[26]);
                SportType.HomePenaltyPlayer1Ones = EversanAscii(packet[27]);
                // Each penalty clock keeps a blank minutes-tens place and reads only the
                // minutes-ones digit, so two minutes shows as ' 2' before the seconds.
                SportType.HomePenaltyPlayer1ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer1ClockMinutesOnes = EversanAscii(packet[29]);
                SportType.HomePenaltyPlayer1ClockSecondTens = EversanAscii(packet[30]);
                SportType.HomePenaltyPlayer1ClockSecondOnes = EversanAscii(packet[31]);
                SportType.HomePenaltyPlayer2Tens = EversanAscii(packet[32]);
                SportType.HomePenaltyPlayer2Ones = EversanAscii(packet[33]);
                SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer2ClockMinutesOnes = EversanAscii(packet[35]);
                SportType.HomePenaltyPlayer2ClockSecondTens = EversanAscii(packet[36]);
                SportType.HomePenaltyPlayer2ClockSecondOnes = EversanAscii(packet[37]);
                SportType.GuestPenaltyPlayer1Tens = EversanAscii(packet[38]);
                SportType.GuestPenaltyPlayer1Ones = EversanAscii(packet[39]);
                SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer1ClockMinutesOnes = EversanAscii(packet[41]);
                SportType.GuestPenaltyPlayer1ClockSecondTens = EversanAscii(packet[42]);
                SportType.GuestPenaltyPlayer1ClockSecondOnes = EversanAscii(packet[43]);
                SportType.GuestPenaltyPlayer2Tens = EversanAscii(packet[44]);
                SportType.GuestPenaltyPlayer2Ones = EversanAscii(packet[45]);
                SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer2ClockMinutesOnes = EversanAscii(packet[47]);
                SportType.GuestPenaltyPlayer2ClockSecondTens = EversanAscii(packet[48]);
                SportType.GuestPenaltyPlayer2ClockSecondOnes = EversanAscii(packet[49]);
            }
        }
    }
}
