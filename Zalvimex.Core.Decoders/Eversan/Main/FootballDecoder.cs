/*
 * Decodes type 0x01 or 0x81 football packets into the held Football object. It reads the clock,
 * scores, yards-to-go from bytes 16–17 and ball-on from 18–19, then down, quarter, timeouts and
 * possession.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class FootballDecoder: EversanFootballDecoderBase, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Football;

            // Both type bytes share one layout; other types leave every field except EventId as it
            // was.
            switch (packet[0])
            {
                case 1:
                case 0x81:
                    SetClockBasketballAndFootball(packet);
                    SetScores(packet);
                    SportType.ToGoTens = EversanAscii(packet[16]);
                    SportType.ToGoOnes = EversanAscii(packet[17]);
                    SportType.BallOnTens = EversanAscii(packet[18]);
                    SportType.BallOnOnes = EversanAscii(packet[19]);
                    SetDownQuarteAndTimeouts(packet);
                    SetPossession(packet);
                    break;

            }

            return SportType;
        }
    }
}
