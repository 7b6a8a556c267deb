/*
 * Decodes Proline lacrosse packets into the HockeyLacrosse model shared with hockey, selecting
 * fields by the type byte at index 1 and converting each byte with Ascii as it is read. Type 67
 * updates the clock, period and shot clock. Type 76 carries both teams, each with score, timeouts,
 * shots on goal, saves and three penalty slots, followed by one possession byte. The decoder keeps
 * its SportType between calls, so a clock packet leaves the team fields from the last team packet
 * in place.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class LacrosseDecoder : DecoderBase<HockeyLacrosse>, IDecoder
    {
		public Sport Decode(byte[] packet)
        {
			SportType.EventId = EventType.Lacrosse;

            int decoder = packet[1];
            switch (decoder)
            {
                case 67:
	                FairplayProSetBotClock(packet);
	                SportType.Period = Ascii(packet[7]);
	                SportType.ShotClockTens = Ascii(packet[8]);
	                SportType.ShotClockOnes = Ascii(packet[9]);
	                break;
                case 76:
                    {
	                    // The home block spans bytes 2 to 36: name 2 to 9, bytes 10 and 11 unread,
	                    // score 12 and 13, timeouts 14, shots on goal 15 and 16, and saves 17 and
	                    // 18.
	                    SetName(packet, 2, isHome: true);
	                    SportType.HomeScoreTens = Ascii(packet[12]);
	                    SportType.HomeScoreOnes = Ascii(packet[13]);
	                    SportType.HomeTimeOut = Ascii(packet[14]);
	                    SportType.HomeShotOnGoalTens = Ascii(packet[15]);
	                    SportType.HomeShotOnGoalOnes = Ascii(packet[16]);
	                    // Saves is kept as a two-character string rather than as separate tens and
	                    // ones chars.
	                    SportType.HomeSaves = string.Format("{0}{1}", Ascii(packet[17]), Ascii(packet[18]));
	                    // Three penalty slots of 6 bytes each follow from byte 19, each holding
	                    // player number, minutes and seconds, so slot 2 starts at 25 and slot 3 at
	                    // 31.
	                    SportType.HomePenaltyPlayer1Tens = Ascii(packet[19]);
	                    SportType.HomePenaltyPlayer1Ones = Ascii(packet[20]);
	                    SportType.HomePenaltyPlayer1ClockMinutesTens = Ascii(packet[21]);
	                    SportType.HomePenaltyPlayer1ClockMinutesOnes = Ascii(packet[22]);
	                    SportType.HomePenaltyPlayer1ClockSecondTens = Ascii(packet[23]);
	                    SportType.HomePenaltyPlayer1ClockSecondOnes = Ascii(packet[24]);
	                    SportType.HomePenaltyPlayer2Tens = Ascii(packet[25]);
	                    SportType.HomePenaltyPlayer2Ones = Ascii(packet[26]);
	                    SportType.HomePenaltyPlayer2ClockMinutesTens = Ascii(packet[27]);
	                    SportType.HomePenaltyPlayer2ClockMinutesOnes = Ascii(packet[28]);
	                    SportType.HomePenaltyPlayer2ClockSecondTens = Ascii(packet[29]);
	                    SportType.HomePenaltyPlayer2ClockSecondOnes = Ascii(packet[30]);
	                    SportType.HomePenaltyPlayer3Tens = Ascii(packet[31]);
	                    SportType.HomePenaltyPlayer3Ones = Ascii(packet[32]);
	                    SportType.HomePenaltyPlayer3ClockMinutesTens = Ascii(packet[33]);
	                    SportType.HomePenaltyPlayer3ClockMinutesOnes = Ascii(packet[34]);
	                    SportType.HomePenaltyPlayer3ClockSecondTens = Ascii(packet[35]);
	                    SportType.HomePenaltyPlayer3ClockSecondOnes = Ascii(packet[36]);

	                    // The guest block is the home layout shifted by 35. For example, the home
	                    // score at 12 maps to 47, and the last home penalty digit at 36 maps to
	                    // 71.
	                    SetName(packet, 37, isHome: false);
	                    SportType.GuestScoreTens = Ascii(packet[47]);
	                    SportType.GuestScoreOnes = Ascii(packet[48]);
	                    SportType.GuestTimeOut = Ascii(packet[49]);
	                    SportType.GuestShotOnGoalTens = Ascii(packet[50]);
	                    SportType.GuestShotOnGoalOnes = Ascii(packet[51]);
	                    SportType.GuestSaves = string.Format("{0}{1}", Ascii(packet[52]), Ascii(packet[53]));
	                    SportType.GuestPenaltyPlayer1Tens = Ascii(packet[54]);
	                    SportType.GuestPenaltyPlayer1Ones = Ascii(packet[55]);
	                    SportType.GuestPenaltyPlayer1ClockMinutesTens = Ascii(packet[56]);
	                    SportType.GuestPenaltyPlayer1ClockMinutesOnes = Ascii(packet[57]);
	                    SportType.GuestPenaltyPlayer1ClockSecondTens = Ascii(packet[58]);
	                    SportType.GuestPenaltyPlayer1ClockSecondOnes = Ascii(packet[59]);
	                    SportType.GuestPenaltyPlayer2Tens = Ascii(packet[60]);
	                    SportType.GuestPenaltyPlayer2Ones = Ascii(packet[61]);
	                    SportType.GuestPenaltyPlayer2ClockMinutesTens = Ascii(packet[62]);
	                    SportType.GuestPenaltyPlayer2ClockMinutesOnes = Ascii(packet[63]);
	                    SportType.GuestPenaltyPlayer2ClockSecondTens = Ascii(packet[64]);
	                    SportType.GuestPenaltyPlayer2ClockSecondOnes = Ascii(packet[65]);
	                    SportType.GuestPenaltyPlayer3Tens = Ascii(packet[66]);
	                    SportType.GuestPenaltyPlayer3Ones = Ascii(packet[67]);
	                    SportType.GuestPenaltyPlayer3ClockMinutesTens = Ascii(packet[68]);
	                    SportType.GuestPenaltyPlayer3ClockMinutesOnes = Ascii(packet[69]);
	                    SportType.GuestPenaltyPlayer3ClockSecondTens = Ascii(packet[70]);
	                    SportType.GuestPenaltyPlayer3ClockSecondOnes = Ascii(packet[71]);
	                    // Byte 72 names the team with the ball, so a type 76 packet needs at least
	                    // 73 bytes. 'H' marks home, 'V' marks guest, and anything else clears both
	                    // marks.
	                    SportType.HomePossession = Ascii(packet[72]) == 'H' ? '<' : ' ';
	                    SportType.GuestPossession = Ascii(packet[72]) == 'V' ? '>' : ' ';
	                    break;

                    }
            }
            return SportType;
        }
    }
}
