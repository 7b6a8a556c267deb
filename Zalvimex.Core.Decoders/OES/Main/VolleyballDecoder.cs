/*
 * Decodes OES volleyball packets into the shared Volleyball object, but only when byte 1 is 0x74.
 * Any other packet just sets EventId and returns the earlier values.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class VolleyballDecoder : OESDecoderBase<Volleyball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Volleyball;
            if (packet[1] == 0x74)
            {
                SetClock(packet);
                // The top bit of byte 2 is the clock status: clear gives 'R', set gives 'S'.
                // OESAscii masks this bit off when byte 2 is read as a clock digit.
                SportType.InternalClockStatus = (packet[2] & 0x80) == 0 ? 'R' : 'S';
                SportType.Set = OESAscii(packet[6]);
                // IsSet3 is '1' only when the set character is '3'.
                SportType.IsSet3 = SportType.Set == '3' ? '1' : '0';
                SportType.HomeScoreTens = OESAscii(packet[7]);
                SportType.HomeScoreOnes = OESAscii(packet[8]);
                SportType.GuestScoreTens = OESAscii(packet[9]);
                SportType.GuestScoreOnes = OESAscii(packet[10]);
                SportType.HomeTimeout = OESAscii(packet[11]);
                SportType.GuestTimeout = OESAscii(packet[12]);
                // The raw byte is compared without masking, so only 0x31 shows the serve marker;
                // 0xB1 does not.
                SportType.HomeServe = packet[17] == 0x31 ? '*' : ' ';
                SportType.GuestServe = packet[18] == 0x31 ? '*' : ' ';
                SportType.HomeGamesWon = OESAscii(packet[20]);
                SportType.GuestGamesWon = OESAscii(packet[22]);
            }
            return SportType;
        }
    }
}
