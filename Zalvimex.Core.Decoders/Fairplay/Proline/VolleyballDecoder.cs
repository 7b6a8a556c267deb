/*
 * Decodes Proline volleyball packets, choosing fields by the type byte at index 1 and reading
 * every field at a position named in myconsts. Unlike the other Proline sports, home and guest
 * arrive in separate packet types, each filling one team's name, match score, timeouts and five
 * set scores. Because the decoder keeps one SportType across calls, a home packet leaves the guest
 * values from the last guest packet in place. The clock packet touches neither team's scores.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline

{
	public class VolleyballDecoder : DecoderBase<Volleyball>, IDecoder
	{
		public Sport Decode(byte[] packet)
		{
			SportType.EventId = EventType.Volleyball;

			int decoder = packet[1];
            var packetAsChars = AsciiArray(packet);
            switch (decoder)
            {
                // The clock packet also carries the period and, in the byte right after it, a
                // possession byte.
                case myconsts.VOLLEY_BOT_CLOCK_DISPLAY:
	                FairplayProSetBotClock(packet);
	                SportType.Period = Ascii(packet[myconsts.VOLLEY_PERIOD]);
	                // The raw byte is compared with 'H' and 'V'; both possession marks use '*',
	                // and any other value clears both.
	                SportType.HomePossession = packet[myconsts.VOLLEY_PERIOD + 1] == 'H' ? '*' : ' ';
	                SportType.GuestPossession = packet[myconsts.VOLLEY_PERIOD + 1] == 'V' ? '*' : ' ';
	                break;
                case myconsts.VOLLEY_SCORE_HOME_DISPLAY:
                    {
	                    // The team name comes from the char copy made once at the top, while
	                    // single digits are converted byte by byte with Ascii.
	                    SportType.HomeTeamName = GetStringValue(packetAsChars, myconsts.VOLLEY_SCORE_HOME_TEAM_NAME, myconsts.VOLLEY_PACKET_SCORE_TEAM_NAME_LEN);
	                    
	                    SportType.HomeScoreTens = Ascii(packet[myconsts.VOLLEY_SCORE_HOME_TENS]);
	                    SportType.HomeScoreOnes = Ascii(packet[myconsts.VOLLEY_SCORE_HOME_ONES]);

	                    SportType.HomeTimeout = Ascii(packet[myconsts.VOLLEY_HOME_TIMEOUTS]);
	                    // Each of the five sets has its own tens and ones positions, and all five
	                    // are overwritten on every home packet.
	                    SportType.HomeSet1Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET1_HOME_TENS]);
	                    SportType.HomeSet1Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET1_HOME_ONES]);
	                    SportType.HomeSet2Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET2_HOME_TENS]);
	                    SportType.HomeSet2Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET2_HOME_ONES]);
	                    SportType.HomeSet3Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET3_HOME_TENS]);
	                    SportType.HomeSet3Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET3_HOME_ONES]);
	                    SportType.HomeSet4Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET4_HOME_TENS]);
	                    SportType.HomeSet4Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET4_HOME_ONES]);
	                    SportType.HomeSet5Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET5_HOME_TENS]);
	                    SportType.HomeSet5Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET5_HOME_ONES]);

	                    break;
                    }
                // Mirrors the home case with the guest positions and leaves every home field
                // unchanged.
                case myconsts.VOLLEY_SCORE_GUEST_DISPLAY:
                    {
	                    SportType.GuestTeamName = GetStringValue(packetAsChars, myconsts.VOLLEY_SCORE_GUEST_TEAM_NAME, myconsts.VOLLEY_PACKET_SCORE_TEAM_NAME_LEN);
	                    
	                    SportType.GuestScoreTens = Ascii(packet[myconsts.VOLLEY_SCORE_GUEST_TENS]);
	                    SportType.GuestScoreOnes = Ascii(packet[myconsts.VOLLEY_SCORE_GUEST_ONES]);

	                    SportType.GuestTimeout = Ascii(packet[myconsts.VOLLEY_GUEST_TIMEOUTS]);
	                    SportType.GuestSet1Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET1_GUEST_TENS]);
	                    SportType.GuestSet1Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET1_GUEST_ONES]);
	                    SportType.GuestSet2Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET2_GUEST_TENS]);
	                    SportType.GuestSet2Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET2_GUEST_ONES]);
	                    SportType.GuestSet3Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET3_GUEST_TENS]);
	                    SportType.GuestSet3Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET3_GUEST_ONES]);
	                    SportType.GuestSet4Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET4_GUEST_TENS]);
	                    SportType.GuestSet4Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET4_GUEST_ONES]);
	                    SportType.GuestSet5Tens = Ascii(packet[myconsts.VOLLEY_SCORE_SET5_GUEST_TENS]);
	                    SportType.GuestSet5Ones = Ascii(packet[myconsts.VOLLEY_SCORE_SET5_GUEST_ONES]);

	                    break;
                    }
            }
            // Returns the shared object itself, so a caller holding an earlier result sees later
            // updates.
            return SportType;
        }
    }
}
