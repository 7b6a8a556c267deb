/*
 * Decodes type 0x01 or 0x81 football packets like FootballDecoder, except that ball-on is read
 * from bytes 16–17 and yards-to-go from bytes 18–19, the reverse of that layout.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class Football111Decoder: EversanFootballDecoderBase, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Football;

            // Any other first byte changes only EventId and returns the object with its previous
            // field values.
            switch (packet[0])
            {
                case 1:
                case 0x81:
                    SetClockBasketballAndFootball(packet);
                    SetScores(packet);
                    SportType.ToGoTens = EversanAscii(packet[18]);
                    SportType.ToGoOnes = EversanAscii(packet[19]);
                    SportType.BallOnTens = EversanAscii(packet[16]);
                    SportType.BallOnOnes = EversanAscii(packet[17]);
                    SetDownQuarteAndTimeouts(packet);
                    SetPossession(packet);
                    break;

            }

            return SportType;
        }
    }
}
