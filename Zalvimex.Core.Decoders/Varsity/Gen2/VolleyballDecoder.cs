/*
 * Decodes volleyball packets into one Volleyball object that the decoder owns and returns on every
 * call. For command 0x00, each field is read only when the length byte at offset 1 reaches that
 * field's offset. Protocol frames a packet as that length plus one bytes long, so offset n exists
 * exactly when the length byte is at least n.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal class VolleyballDecoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball Sport;
        public VolleyballDecoder()
        {
            Sport = new Volleyball();
        }

        public Sport Decode(byte[] packet)
        {
            // Section 9 Volleyball
            Sport.EventId = Utilities.EventType.Volleyball;
            int datalen = packet[1];
            byte command = packet[5];

            if (command == 0x00)
            {
                // Scorebug
                if (datalen >= 11)
                {
                    Sport.HomeScoreTens = Dec(packet[11], 1).BlankZero();
                    Sport.HomeScoreOnes = Dec(packet[11], 0);
                }
                if (datalen >= 12)
                {
                    Sport.GuestScoreTens = Dec(packet[12], 1).BlankZero();
                    Sport.GuestScoreOnes = Dec(packet[12], 0);
                }
                if (datalen >= 13)
                {
                    Sport.HomeGamesWon = Dec(packet[13], 0).BlankZero();
                }
                if (datalen >= 14)
                {
                    Sport.GuestGamesWon = Dec(packet[14], 0).BlankZero();
                }
                if (datalen >= 17)
                {
                    Sport.Game = Dec(packet[17], 0).BlankZero();
                }
                if (datalen >= 15)
                {
                    // Only bit 0 of the serve byte is tested, so 0x03 and 0x01 both mark a serve.
                    if ((packet[15] & 0x01) != 0)
                    {
                        Sport.HomeServe = '*';
                    }
                    else
                    {
                        Sport.HomeServe = ' ';
                    }
                }
                if (datalen >= 16)
                {
                    if ((packet[16] & 0x01) != 0)
                    {
                        Sport.GuestServe = '*';
                    }
                    else
                    {
                        Sport.GuestServe = ' ';
                    }
                }
            }

            return Sport;
        }
    }
}
