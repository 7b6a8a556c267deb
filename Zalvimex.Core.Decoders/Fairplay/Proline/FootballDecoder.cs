/*
 * Decodes Proline football packets by the type byte at index 1, after converting the whole packet
 * to chars once. Type 67 updates the game clock, quarter and play clock. Type 70 carries both
 * teams, down, distance, ball position and possession in one fixed layout. Other types leave the
 * shared state as it was.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class FootballDecoder : DecoderBase<Football>, IDecoder
	{
	

		public Sport Decode(byte[] packet)
        {
			SportType.EventId = EventType.Football;
            
			var decoder = packet[1];
            var packetAsChars = AsciiArray(packet);
            switch (decoder)
            {
                case 67:
	                // Uses the char overload, which keeps the tenths from earlier packets in ':'
	                // mode and the minutes in '.' mode.
	                FairplayProSetBotClock(packetAsChars);
	                SportType.Quarter = packetAsChars[7];
	                SportType.PlayClockTens = packetAsChars[8];
	                SportType.PlayClockOnes = packetAsChars[9];

	                break;
                case 70:
                    {
                        // The home block is name 2 to 9, score 12 and 13, and timeouts 14. The
                        // guest block repeats it 13 positions later, with the name at 15 and the
                        // score at 25 and 26.
                        SportType.HomeTeamName = GetStringValue(packetAsChars, 2, 8);
                        SportType.HomeScoreTens = packetAsChars[12];
                        SportType.HomeScoreOnes = packetAsChars[13];
                        SportType.HomeTimeouts = packetAsChars[14];

                        SportType.GuestTeamName = GetStringValue(packetAsChars, 15, 8);
                        SportType.GuestScoreTens = packetAsChars[25];
                        SportType.GuestScoreOnes = packetAsChars[26];
                        SportType.GuestTimeouts = packetAsChars[27];

                        SportType.Down = packetAsChars[28];
                        SportType.ToGoTens = packetAsChars[29];
                        SportType.ToGoOnes = packetAsChars[30];
                        SportType.BallOnTens = packetAsChars[31];
                        SportType.BallOnOnes = packetAsChars[32];
                        // Char 33 names the team with the ball: 'H' marks home, 'V' marks guest,
                        // and any other char clears both marks.
                        SportType.HomePossession = packetAsChars[33] == 'H' ? '<' : ' ';
                        SportType.GuestPossession = packetAsChars[33] == 'V' ? '>' : ' ';
                       
                        break;
                    }
            }
            return SportType;
        }
    }
}
