/*
 * Decodes Proline hockey packets into the HockeyLacrosse model, choosing fields by the type byte
 * at index 1. Type 67 updates the game clock from the raw bytes, then the period and shot clock
 * from the char copy. Type 72 carries both teams' score, shots on goal and two penalty slots in
 * one packet. Fields come from fixed char positions, so a packet shorter than the layout throws
 * IndexOutOfRangeException at the first missing position, after the earlier fields were already
 * written.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class HockeyDecoder : DecoderBase<HockeyLacrosse>, IDecoder
	{
		public Sport Decode(byte[] packet)
		{
			SportType.EventId = EventType.Hockey;

            int pktType = packet[1];
            var packetAsChars = AsciiArray(packet);
            switch (pktType)
            {
                case 67:
	                // The clock goes through the byte overload, which also resets tenths or
	                // minutes depending on the mode, unlike the char overload used by football.
	                FairplayProSetBotClock(packet);
	                SportType.Period = packetAsChars[7];
	                SportType.ShotClockTens = packetAsChars[8];
	                SportType.ShotClockOnes = packetAsChars[9];
	                break;
                case 72:
                    {
	                    // The home block spans chars 2 to 27: name 2 to 9, score 12 and 13, shots
	                    // on goal 14 and 15, then two penalty slots of 6 chars each.
	                    SportType.HomeTeamName = GetStringValue(packetAsChars, 2, 8);
	                    SportType.HomeScoreTens = packetAsChars[12];
	                    SportType.HomeScoreOnes = packetAsChars[13];	                    
	                    SportType.HomeShotOnGoalTens = packetAsChars[14];
	                    SportType.HomeShotOnGoalOnes = packetAsChars[15];
	                    // Penalty slot 1 holds the player number at 16 and 17, minutes at 18 and
	                    // 19, and seconds at 20 and 21; slot 2 repeats this layout at 22 to 27.
	                    SportType.HomePenaltyPlayer1Tens = packetAsChars[16];
	                    SportType.HomePenaltyPlayer1Ones = packetAsChars[17];
	                    SportType.HomePenaltyPlayer1ClockMinutesTens = packetAsChars[18];
	                    SportType.HomePenaltyPlayer1ClockMinutesOnes = packetAsChars[19];
	                    SportType.HomePenaltyPlayer1ClockSecondTens = packetAsChars[20];
	                    SportType.HomePenaltyPlayer1ClockSecondOnes = packetAsChars[21];
	                    SportType.HomePenaltyPlayer2Tens = packetAsChars[22];
	                    SportType.HomePenaltyPlayer2Ones = packetAsChars[23];
	                    SportType.HomePenaltyPlayer2ClockMinutesTens = packetAsChars[24];
	                    SportType.HomePenaltyPlayer2ClockMinutesOnes = packetAsChars[25];
	                    SportType.HomePenaltyPlayer2ClockSecondTens = packetAsChars[26];
	                    SportType.HomePenaltyPlayer2ClockSecondOnes = packetAsChars[27];

	                    // The guest block is the home layout shifted by 26. For example, the home
	                    // score at 12 maps to the guest score at 38, and the last home penalty
	                    // digit at 27 maps to 53, so the packet needs at least 54 chars.
	                    SportType.GuestTeamName = GetStringValue(packetAsChars, 28, 8);
	                    SportType.GuestScoreTens = packetAsChars[38];
	                    SportType.GuestScoreOnes = packetAsChars[39];
	                    SportType.GuestShotOnGoalTens = packetAsChars[40];
	                    SportType.GuestShotOnGoalOnes = packetAsChars[41];
	                    SportType.GuestPenaltyPlayer1Tens = packetAsChars[42];
	                    SportType.GuestPenaltyPlayer1Ones = packetAsChars[43];
	                    SportType.GuestPenaltyPlayer1ClockMinutesTens = packetAsChars[44];
	                    SportType.GuestPenaltyPlayer1ClockMinutesOnes = packetAsChars[45];
	                    SportType.GuestPenaltyPlayer1ClockSecondTens = packetAsChars[46];
	                    SportType.GuestPenaltyPlayer1ClockSecondOnes = packetAsChars[47];
	                    SportType.GuestPenaltyPlayer2Tens = packetAsChars[48];
	                    SportType.GuestPenaltyPlayer2Ones = packetAsChars[49];
	                    SportType.GuestPenaltyPlayer2ClockMinutesTens = packetAsChars[50];
	                    SportType.GuestPenaltyPlayer2ClockMinutesOnes = packetAsChars[51];
	                    SportType.GuestPenaltyPlayer2ClockSecondTens = packetAsChars[52];
	                    SportType.GuestPenaltyPlayer2ClockSecondOnes = packetAsChars[53];

	                    break;
	                }			
	                    
            }
            return SportType;
		}
    }
}
