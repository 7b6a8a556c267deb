/*
 * Decodes Proline soccer packets by the type byte at index 1. Type 67 sets the clock and period,
 * and type 82 carries both teams' name, score, shots, saves and corner kicks. Tens digits are read
 * with the second Ascii argument set to true, ones digits without it.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class SoccerDecoder : DecoderBase<Contracts.Soccer>, IDecoder
	{
		public Sport Decode(byte[] packet)
		{
			SportType.EventId = EventType.Soccer;
            int decoder = packet[1];
            switch (decoder)
            {
                case 67:
	                FairplayProSetBotClock(packet);
	                SportType.Period = Ascii(packet[7]);
	                break;
                case 82:
                    {
                        SetName(packet, 2, isHome: true);
                        // The home block starts at byte 2: name 2 to 9, score 12 and 13, shots 14
                        // and 15, and saves 16 and 17.
                        SportType.HomeScoreTens = Ascii(packet[12], true);
                        SportType.HomeScoreOnes = Ascii(packet[13]);
                        SportType.HomeShotTens = Ascii(packet[14], true);
                        SportType.HomeShotOnes = Ascii(packet[15]);
                        SportType.HomeSaves = string.Format("{0}{1}", Ascii(packet[16], true),
                            Ascii(packet[17]));
                        // Only byte 19 is read for corner kicks and is stored after a fixed
                        // leading space; byte 18 is not read.
                        SportType.HomeCornerKicks = string.Format(" {0}",
                            Ascii(packet[19]));
                        
                        // The guest block is the home layout shifted by 18, with the score at 30
                        // and 31 and corner kicks from 37, so the packet needs at least 38 bytes.
                        SetName(packet, 20, isHome: false);
                        SportType.GuestScoreTens = Ascii(packet[30], true);
                        SportType.GuestScoreOnes = Ascii(packet[31]);
                        SportType.GuestShotTens = Ascii(packet[32], true);
                        SportType.GuestShotOnes = Ascii(packet[33]);
                        SportType.GuestSaves = string.Format("{0}{1}", Ascii(packet[34], true),
                            Ascii(packet[35]));
                        SportType.GuestCornerKicks = string.Format(" {0}",
                            Ascii(packet[37]));

	                    break;

                    }

            }
            return SportType;
        }
    }
}
