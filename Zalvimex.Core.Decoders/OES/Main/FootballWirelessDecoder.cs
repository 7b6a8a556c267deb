/*
 * Decodes a wireless football packet into SportType without checking byte 1, setting only clock,
 * scores, distance to go and quarter. The guest score sits at bytes 11–12, not 9–10, and other
 * Football fields are left as they were.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class FootballWirelessDecoder : OESDecoderBase<Football>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Football;
            SetClock(packet);
            SportType.HomeScoreTens = OESAscii(packet[7]);
            SportType.HomeScoreOnes = OESAscii(packet[8]);
            SportType.GuestScoreTens = OESAscii(packet[11]);
            SportType.GuestScoreOnes = OESAscii(packet[12]);
            SportType.ToGoTens = OESAscii(packet[17]);
            SportType.ToGoOnes = OESAscii(packet[18]);
            SportType.Quarter = OESAscii(packet[15]);
            return SportType;
        }
    }
}
