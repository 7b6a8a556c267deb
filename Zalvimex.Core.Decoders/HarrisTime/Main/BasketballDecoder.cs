/*
 * Decodes an ASCII Harris Time frame into one reused Basketball object, but only when bytes 1–4
 * read "4321". Any other frame changes nothing and returns the previous values. Each field comes
 * from a fixed offset through HarrisTimeAscii. Some bytes also carry flags above the plain digit
 * range: score tens, score ones and seconds ones.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.HarrisTime.Main
{
	// Sport id 310
	internal class BasketballDecoder : DecoderCommon, IDecoder
	{
		private readonly Basketball _sport;

		public BasketballDecoder()
		{
			_sport = new Basketball();
		}

		public Sport Decode(byte[] packet)
		{
			if (packet[1] == '4' & packet[2] == '3' & packet[3] == '2' & packet[4] == '1')
			{
				_sport.EventId = EventType.Basketball;

				// Extract the timer mode
				if (HarrisTimeAscii(packet[14]) == ' ')
				{
					// A blank in byte 14 means a seconds-and-tenths clock read from bytes 11–13,
					// with minutes forced to '0'.
					_sport.ClockMode = '.';
					_sport.ClockMinutesTens = '0';
					_sport.ClockMinutesOnes = '0';
					_sport.ClockSecondTens = HarrisTimeAscii(packet[11]);
					_sport.ClockSecondOnes = HarrisTimeAscii(packet[12]);
					_sport.ClockTenthsSecond = HarrisTimeAscii(packet[13]);
				}
				else
				{
					// Otherwise bytes 11–14 are minutes and seconds, and tenths are '0'.
					_sport.ClockMode = ':';
					_sport.ClockMinutesTens = HarrisTimeAscii(packet[11]);
					_sport.ClockMinutesOnes = HarrisTimeAscii(packet[12]);
					_sport.ClockSecondTens = HarrisTimeAscii(packet[13]);
					_sport.ClockSecondOnes = HarrisTimeAscii(packet[14]);
					_sport.ClockTenthsSecond = '0';
				}

				// Extract the Team scores
				_sport.HomeScoreHundreds = packet[9] > '9' ? '1' : ' ';
				// The hundreds digit above is '1' whenever this tens byte is above '9', so one
				// byte encodes scores of 100 or more.
				_sport.HomeScoreTens = HarrisTimeAscii(packet[9]);
				_sport.HomeScoreOnes = HarrisTimeAscii(packet[10]);
				_sport.GuestScoreHundreds = packet[15] > '9' ? '1' : ' ';
				_sport.GuestScoreTens = HarrisTimeAscii(packet[15]);
				_sport.GuestScoreOnes = HarrisTimeAscii(packet[16]);

				// Extract the period count
				_sport.Period = HarrisTimeAscii(packet[17]);

				// Extract fouls
				_sport.HomeFoulOnes = HarrisTimeAscii(packet[18]);
				_sport.GuestFoulOnes = HarrisTimeAscii(packet[19]);

				// Extract timeouts
				_sport.HomeTimeouts = HarrisTimeAscii(packet[20]);
				_sport.GuestTimeouts = HarrisTimeAscii(packet[21]);

				// Extract fouling player
				_sport.FoulPlayerTens = HarrisTimeAscii(packet[23]);
				// Player number digits are read in reverse order: tens from byte 23, ones from
				// byte 22.
				_sport.FoulPlayerOnes = HarrisTimeAscii(packet[22]);
				_sport.FoulPlayerNumberOfFouls = HarrisTimeAscii(packet[24]);

				// Shot Clock
				_sport.ShotClockSecondTens = HarrisTimeAscii(packet[25]);
				_sport.ShotClockSecondOnes = HarrisTimeAscii(packet[26]);

				// Home Bonus
				_sport.HomeBonus = packet[10] - 60 > 0 ? 'B' : ' ';
				// Bonus is set when the ones byte exceeds 60 and double bonus when it exceeds 71.
				// For example, 65 gives bonus only and 72 gives both.
				_sport.HomeDoubleBonus = packet[10] - 71 > 0 ? 'B' : ' ';

				// Guest Bonus
				_sport.GuestBonus = packet[16] - 60 > 0 ? 'B' : ' ';
				_sport.GuestDoubleBonus = packet[16] - 71 > 0 ? 'B' : ' ';

				// Extract the Horn
				_sport.Horn = packet[58] == '0' ? ' ' : 'H';

				// Check if posession
				if (packet[12] >= 104 && packet[12] <= 114)
				{
					// A seconds-ones byte in 104–114 means home possession and 60–70 means guest.
					// Any other value leaves both flags as they were.
					_sport.HomePossession = '<';
					_sport.GuestPossession = ' ';
				}
				else if (packet[12] >= 60 && packet[12] <= 70)
				{
					_sport.HomePossession = ' ';
					_sport.GuestPossession = '>';
				}
			}

			// Returns the same instance whether or not the frame matched.
			return _sport;
		}
	}
}
