/*
 * Decodes a football packet into the Football state in SportType on every call, with no check of
 * byte 1. SetClock runs first, then play clock, scores, timeouts, quarter, ball position, down and
 * distance are copied from fixed bytes up to 21, so a packet needs at least 22 bytes.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class FootBallDecoder : OESDecoderBase<Football>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Football;
            SetClock(packet);
            SportType.PlayClockTens = OESAscii(packet[20]);
            SportType.PlayClockOnes = OESAscii(packet[21]);
            SportType.HomeScoreTens = OESAscii(packet[7]);
            SportType.HomeScoreOnes = OESAscii(packet[8]);
            SportType.GuestScoreTens = OESAscii(packet[9]);
            SportType.GuestScoreOnes = OESAscii(packet[10]);
            // Possession needs bytes 13 and 14 to equal 0xB8 exactly; any other value shows a
            // blank.
            SportType.HomePossession = (packet[13] == 0xB8) ? '<' : ' ';
            SportType.GuestPossession = (packet[14] == 0xB8) ? '>' : ' ';
            SportType.HomeTimeouts = OESAscii(packet[11]);
            SportType.GuestTimeouts = OESAscii(packet[12]);
            SportType.Quarter = OESAscii(packet[6]);
            SportType.BallOnTens = OESAscii(packet[18]);
            SportType.BallOnOnes = OESAscii(packet[19]);
            SportType.Down = OESAscii(packet[15]);
            SportType.ToGoTens = OESAscii(packet[16]);
            SportType.ToGoOnes = OESAscii(packet[17]);
            return SportType;
        }
    }
}
