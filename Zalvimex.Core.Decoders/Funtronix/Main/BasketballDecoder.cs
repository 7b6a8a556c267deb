/*
 * Decodes a Funtronix packet into one reused Basketball object. Byte 0 holds the possession and
 * bonus flags. Bytes 1–6 hold the score digits, byte 7 the period, bytes 8–12 the game clock and
 * bytes 14–15 the shot clock. Every digit goes through Bcd.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Funtronix.Main
{
	// Sports id 290
	public class BasketballDecoder : DecoderCommon, IDecoder
	{
		/// <summary>
		/// Created once and overwritten on every call, so every returned Sport is this same
		/// instance.
		/// </summary>
		private readonly Basketball _sport;
		public BasketballDecoder()
		{
			_sport = new Basketball();
		}

		public Sport Decode(byte[] packet)
		{
			_sport.EventId = EventType.Basketball;

			// Extract the possession indicators
			_sport.HomePossession = (packet[0] & 0x08) != 0 ? '<' : ' ';
			_sport.GuestPossession = (packet[0] & 0x04) != 0 ? '>' : ' ';

			// Extract the bonus's
			_sport.HomeBonus = (packet[0] & 0x02) != 0 ? 'B' : ' ';
			_sport.GuestBonus = (packet[0] & 0x01) != 0 ? 'B' : ' ';

			// Extract the Team scores
			_sport.HomeScoreHundreds = Bcd(packet[3]);
			// Score digits are stored ones first: byte 1 is ones, byte 2 tens and byte 3 hundreds,
			// and the same order holds for guest in bytes 4–6.
			_sport.HomeScoreTens = Bcd(packet[2]);
			_sport.HomeScoreOnes = Bcd(packet[1]);
			_sport.GuestScoreHundreds = Bcd(packet[6]);
			_sport.GuestScoreTens = Bcd(packet[5]);
			_sport.GuestScoreOnes = Bcd(packet[4]);

			// Extract the period count
			_sport.Period = Bcd(packet[7]);

			// Extract the timer mode
			if ((packet[8] & 0x10) != 0)
			{
				// Bit 4 of byte 8 set means a minutes:seconds clock read from bytes 8–11, with
				// tenths forced to '0'.
				_sport.ClockMode = ':';
				_sport.ClockMinutesTens = Bcd(packet[8]);
				_sport.ClockMinutesOnes = Bcd(packet[9]);
				_sport.ClockSecondTens = Bcd(packet[10]);
				_sport.ClockSecondOnes = Bcd(packet[11]);
				_sport.ClockTenthsSecond = '0';
			}
			else
			{
				// Otherwise the clock shows seconds and tenths from bytes 10–12, with both minute
				// digits forced to '0'.
				_sport.ClockMode = '.';
				_sport.ClockMinutesTens = '0';
				_sport.ClockMinutesOnes = '0';
				_sport.ClockSecondTens = Bcd(packet[10]);
				_sport.ClockSecondOnes = Bcd(packet[11]);
				_sport.ClockTenthsSecond = Bcd(packet[12]);
			}

			// shot Clock
			_sport.ShotClockSecondTens = Bcd(packet[14]);
			_sport.ShotClockSecondOnes = Bcd(packet[15]);

			return _sport;
		}
	}
}
