using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.HarrisTime.Main
{
	// This is a LACROSSE decoder also
	// Sport id 311
	internal class HockeyDecoder : DecoderCommon, IDecoder
	{
		private readonly HockeyLacrosse _sport;

		/// <summary>
		/// The instance is reused across packets, so fields a packet does not write keep their last
		/// value.
		/// </summary>
		public HockeyDecoder()
		{
			_sport = new HockeyLacrosse();
		}

		public Sport Decode(byte[] packet)
		{
			// Only packets with "4321" in bytes 1 to 4 are decoded; otherwise the previous state
			// is returned unchanged.
			if (packet[1] == '4' & packet[2] == '3' & packet[3] == '2' & packet[4] == '1')
			{
				_sport.EventId = EventType.Hockey;

				// Extract the timer mode
				_sport.ClockMode = ':';
				_sport.ClockMinutesTens = HarrisTimeAscii(packet[11]);
				_sport.ClockMinutesOnes = HarrisTimeAscii(packet[12]);
				_sport.ClockSecondTens = HarrisTimeAscii(packet[13]);
				_sport.ClockSecondOnes = HarrisTimeAscii(packet[14]);

				// Extract the Team scores
				_sport.HomeScoreTens = HarrisTimeAscii(packet[9]);
				_sport.HomeScoreOnes = HarrisTimeAscii(packet[10]);
				_sport.GuestScoreTens = HarrisTimeAscii(packet[15]);
				_sport.GuestScoreOnes = HarrisTimeAscii(packet[16]);

				// Extrat team shots on goal
				_sport.HomeShotOnGoalTens = HarrisTimeAscii(packet[18]);
				_sport.HomeShotOnGoalOnes = HarrisTimeAscii(packet[19]);
				_sport.GuestShotOnGoalTens = HarrisTimeAscii(packet[20]);
				_sport.GuestShotOnGoalOnes = HarrisTimeAscii(packet[21]);

				// Extract the period count
				_sport.Period = HarrisTimeAscii(packet[17]);

				// HOME Player Penalty Time 1 and 2 and Player Number
				_sport.HomePenaltyPlayer1Tens = HarrisTimeAscii(packet[22]); // player number ten's
				_sport.HomePenaltyPlayer1Ones = HarrisTimeAscii(packet[23]); // player number ones
				_sport.HomePenaltyPlayer1ClockMinutesOnes = HarrisTimeAscii(packet[24]); // time minute ones
				_sport.HomePenaltyPlayer1ClockSecondTens = HarrisTimeAscii(packet[25]); // time secton ten's
				_sport.HomePenaltyPlayer1ClockSecondOnes = HarrisTimeAscii(packet[26]); // time second one's
				_sport.HomePenaltyPlayer2Tens = HarrisTimeAscii(packet[27]); // player number ten's
				_sport.HomePenaltyPlayer2Ones = HarrisTimeAscii(packet[28]); // player number ones
				_sport.HomePenaltyPlayer2ClockMinutesOnes = HarrisTimeAscii(packet[29]); // time minute ones
				_sport.HomePenaltyPlayer2ClockSecondTens = HarrisTimeAscii(packet[30]); // time secton ten's
				_sport.HomePenaltyPlayer2ClockSecondOnes = HarrisTimeAscii(packet[31]); // time second one's

				// GUEST Player Penalty Time 1 and 2 and Player Number
				_sport.GuestPenaltyPlayer1Tens = HarrisTimeAscii(packet[32]); // player number ten's
				_sport.GuestPenaltyPlayer1Ones = HarrisTimeAscii(packet[33]); // player number ones
				_sport.GuestPenaltyPlayer1ClockMinutesOnes = HarrisTimeAscii(packet[34]); // time minute ones
				_sport.GuestPenaltyPlayer1ClockSecondTens = HarrisTimeAscii(packet[35]); // time secton ten's
				_sport.GuestPenaltyPlayer1ClockSecondOnes = HarrisTimeAscii(packet[36]); // time second one's
				_sport.GuestPenaltyPlayer2Tens = HarrisTimeAscii(packet[37]); // player number ten's
				_sport.GuestPenaltyPlayer2Ones = HarrisTimeAscii(packet[38]); // player number ones
				_sport.GuestPenaltyPlayer2ClockMinutesOnes = HarrisTimeAscii(packet[39]); // time minute ones
				_sport.GuestPenaltyPlayer2ClockSecondTens = HarrisTimeAscii(packet[40]); // time secton ten's
				_sport.GuestPenaltyPlayer2ClockSecondOnes = HarrisTimeAscii(packet[41]); // time second one's
			}

			return _sport;
		}
	}
}
