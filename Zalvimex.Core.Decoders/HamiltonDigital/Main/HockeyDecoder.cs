using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace Zalvimex.Core.Decoders.HamiltonDigital.Main
{
	// This is a HOCKEY decoder
	internal class HockeyDecoder : DecoderCommon, IDecoder
	{
		/// <summary>
		/// The first code, 0xD4, marks BCD-coded data; any other header uses ASCII conversion.
		/// </summary>
		public static readonly List<byte>Codes = new List<byte>()
		{
			0xD4,
			0x54,
		};

		private readonly HockeyLacrosse _sport;

		public HockeyDecoder()
		{
			_sport = new HockeyLacrosse();
		}

		public Sport Decode(byte[] packet)
		{
			_sport.EventId = EventType.Hockey;

			// Setup func to check with to use proper conversion
			char Chunk(byte data) => packet[0] == Codes.First() ? Bcd(data) : Ascii(data);

			// Extract the time mode the 1st 0xD4 or 0x54 
			_sport.ClockMode = Ascii(packet[3]);

			// Byte 3 is the separator; anything other than ':' is treated as seconds and tenths.
			if (_sport.ClockMode == ':')
			{
				_sport.ClockMinutesTens = Chunk(packet[1]);
				_sport.ClockMinutesOnes = Chunk(packet[2]);
				_sport.ClockSecondTens = Chunk(packet[4]);
				_sport.ClockSecondOnes = Chunk(packet[5]);
				_sport.ClockTenthsSecond = '0';
			}
			else
			{
				_sport.ClockMinutesTens = '0';
				_sport.ClockMinutesOnes = '0';
				_sport.ClockSecondTens = Chunk(packet[1]);
				_sport.ClockSecondOnes = Chunk(packet[2]);
				_sport.ClockTenthsSecond = Chunk(packet[4]);
			}

			// The penalty time and player number is only in the 1st packet 0xD4
			// Go ahead and populate them with the 0x54, but ignore them in the merge

			// HOME Player Penalty Time 1 and 2 and Player Number
			_sport.HomePenaltyPlayer1ClockMinutesTens = Chunk(packet[7]); // tens
			_sport.HomePenaltyPlayer1ClockMinutesOnes = Chunk(packet[8]);
			_sport.HomePenaltyPlayer1ClockSecondTens = Chunk(packet[10]);
			_sport.HomePenaltyPlayer1ClockSecondOnes = Chunk(packet[11]);

			// GUEST Player Penalty Time 1 and 2 and Player Number
			_sport.GuestPenaltyPlayer1ClockMinutesTens = Chunk(packet[13]); // tens
			_sport.GuestPenaltyPlayer1ClockMinutesOnes = Chunk(packet[14]);
			_sport.GuestPenaltyPlayer1ClockSecondTens = Chunk(packet[16]);
			_sport.GuestPenaltyPlayer1ClockSecondOnes = Chunk(packet[17]);

			// HOME Player Penalty Time 1 and 2 and Player Number
			_sport.HomePenaltyPlayer2ClockMinutesTens = Chunk(packet[19]); // tens
			_sport.HomePenaltyPlayer2ClockMinutesOnes = Chunk(packet[20]);
			_sport.HomePenaltyPlayer2ClockSecondTens = Chunk(packet[22]);
			_sport.HomePenaltyPlayer2ClockSecondOnes = Chunk(packet[23]);

			// GUEST Player Penalty Time 1 and 2 and Player Number
			_sport.GuestPenaltyPlayer2ClockMinutesTens = Chunk(packet[25]); // tens
			_sport.GuestPenaltyPlayer2ClockMinutesOnes = Chunk(packet[26]);
			_sport.GuestPenaltyPlayer2ClockSecondTens = Chunk(packet[28]);
			_sport.GuestPenaltyPlayer2ClockSecondOnes = Chunk(packet[29]);

			return _sport;
		}
	}
}
