/*
 * Turns one framed scoreboard packet into basketball state, choosing the fields by the type byte
 * at index 1. Type 67 fills the game clock through the shared clock helper in DecoderBase, plus
 * the period and shot clock. Type 66 carries one team's block, with byte 2 choosing home (72) or
 * guest (86), and both blocks use the same layout. Each call writes into the one SportType object
 * created with the decoder and returns it, so values from earlier packets stay until a later
 * packet overwrites them. A type byte not handled here changes nothing but EventId.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class BasketballDecoder : DecoderBase<Basketball>, IDecoder
	{
		public Sport Decode(byte[] packet)
		{
			SportType.EventId = EventType.Basketball;
            var decoder = packet[1];
            // Offset subtracted from every field index in the team block; it stays 0 for packets
            // of 19 bytes or more.
            var minPacketSize = 0;
			switch (decoder)
            {
                case 66:
                    {
                   
	                    // A team packet shorter than 19 bytes is read with every field index moved
	                    // down by 10. For an 18-byte packet the hundreds digit comes from index 3,
	                    // the ones digit from index 5 and the double-bonus flag from index 11.
	                    if (packet.Length < 19)
	                    {
		                    minPacketSize = 10;
	                    }
		                    
	                    switch (packet[2])
	                    {
	                        case 72:
	                            {
	                                // The team name is the 8 bytes starting at index 3, and the
	                                // short-packet shift does not apply to it.
	                                SetName(packet, 3, isHome: true);

	                                SportType.HomeScoreHundreds = Ascii(packet[13 - minPacketSize], true);
	                                // When the hundreds position decodes to a space, the tens
	                                // digit is read with the same second argument true; otherwise
	                                // it is read without it.
	                                if (SportType.HomeScoreHundreds == ' ')
	                                    SportType.HomeScoreTens = Ascii(packet[14 - minPacketSize], true);
	                                else
	                                    SportType.HomeScoreTens = Ascii(packet[14 - minPacketSize]);
	                                SportType.HomeScoreOnes = Ascii(packet[15 - minPacketSize]);

	                                SportType.HomeFoulTens = Ascii(packet[16 - minPacketSize], true);
	                                SportType.HomeFoulOnes = Ascii(packet[17 - minPacketSize]);
	                                SportType.HomeTimeouts = Ascii(packet[18 - minPacketSize]);
	                                // Flag bytes become display marks: any char other than '0'
	                                // shows '<' for possession or 'B' for bonus, and '0' shows a
	                                // space.
	                                SportType.HomePossession = Ascii(packet[19 - minPacketSize]) != '0' ? '<' : ' ';
	                                SportType.HomeBonus = Ascii(packet[20 - minPacketSize]) != '0' ? 'B' : ' ';
	                                SportType.HomeDoubleBonus = Ascii(packet[21 - minPacketSize]) != '0' ? 'B' : ' ';
	                                break;
	                            }
	                        case 86:
	                            {
		                            SetName(packet, 3, isHome: false);
		                            
	                                SportType.GuestScoreHundreds = Ascii(packet[13 - minPacketSize], true);
	                                if (SportType.GuestScoreHundreds == ' ')
	                                    SportType.GuestScoreTens = Ascii(packet[14 - minPacketSize], true);
	                                else
	                                    SportType.GuestScoreTens = Ascii(packet[14 - minPacketSize]);
		                            
	                                SportType.GuestScoreOnes = Ascii(packet[15 - minPacketSize]);

	                                SportType.GuestFoulTens = Ascii(packet[16 - minPacketSize], true);
	                                SportType.GuestFoulOnes = Ascii(packet[17 - minPacketSize]);
	                                SportType.GuestTimeouts = Ascii(packet[18 - minPacketSize]);
	                                // Guest possession is marked with '>' where home uses '<'.
	                                SportType.GuestPossession = Ascii(packet[19 - minPacketSize]) != '0' ? '>' : ' ';
	                                SportType.GuestBonus = Ascii(packet[20 - minPacketSize]) != '0' ? 'B' : ' ';
	                                SportType.GuestDoubleBonus = Ascii(packet[21 - minPacketSize]) != '0' ? 'B' : ' ';
	                                break;
	                            }
	                    }
                    break;
                }
                // Clock bytes 2 to 6 go through the shared helper; byte 7 is the period and bytes
                // 8 and 9 are the shot clock digits.
                case 67:
                        FairplayProSetBotClock(packet);
                        SportType.ShotClockSecondTens = Ascii(packet[8]);
                        SportType.ShotClockSecondOnes = Ascii(packet[9]);
                        SportType.Period = Ascii(packet[7]);
                        break;
                    
            }
            return SportType;
		}
    }
}
