/*
 * Decodes an OES wrestling packet into the shared Wrestling object. The clock, period and scores
 * come from the shared OES offsets, bytes 2-10. The match-score digits come from bytes 19-22 and
 * the HomeMatch digits from bytes 25-26. Byte 1 is not checked, and the packet must reach index
 * 26.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class WrestlingDecoder : OESDecoderBase<Wrestling>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Wrestling;
            SetClock(packet);
            SportType.Period = OESAscii(packet[6]);
            SportType.HomeScoreTens = OESAscii(packet[7]);
            SportType.HomeScoreOnes = OESAscii(packet[8]);
            SportType.GuestScoreTens = OESAscii(packet[9]);
            SportType.GuestScoreOnes = OESAscii(packet[10]);
            // Bytes 11-18 and 23-24 are not read, and no guest counterpart of the HomeMatch digits
            // is written.
            SportType.HomeMatchScoreTens = OESAscii(packet[19]);
            SportType.HomeMatchScoreOnes = OESAscii(packet[20]);
            SportType.GuestMatchScoreTens = OESAscii(packet[21]);
            SportType.GuestMatchScoreOnes = OESAscii(packet[22]);
            SportType.HomeMatchTens = OESAscii(packet[25]);
            SportType.HomeMatchOnes = OESAscii(packet[26]);
            return SportType;
        }
    }
}
