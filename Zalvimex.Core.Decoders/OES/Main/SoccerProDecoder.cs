/*
 * Decodes OES soccer packets into the shared Soccer object, but only when byte 1 is 0x73. Any
 * other packet just sets EventId and returns the earlier values. Home statistics occupy bytes
 * 11-18 and guest statistics bytes 19-26, each in the order shots, saves, corner kicks and
 * penalties.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class SoccerProDecoder : OESDecoderBase<Soccer>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Soccer;
            if (packet[1] == 0x73)
            {
                SetClock(packet);
                SportType.HomeScoreTens = OESAscii(packet[7]);
                SportType.HomeScoreOnes = OESAscii(packet[8]);
                // Possession and timeouts are not in this packet and are always blanked.
                SportType.HomePossession = ' ';
                SportType.GuestScoreTens = OESAscii(packet[9]);
                SportType.GuestScoreOnes = OESAscii(packet[10]);
                SportType.GuestPossession = ' ';
                SportType.HomeShotTens = OESAscii(packet[11]);
                SportType.HomeShotOnes = OESAscii(packet[12]);
                // Saves, corner kicks and penalties are strings made of two OESAscii characters,
                // so padding is kept. For example, ' ' and '7' give " 7".
                SportType.HomeSaves = string.Format("{0}{1}", OESAscii(packet[13]), OESAscii(packet[14]));
                SportType.GuestShotTens = OESAscii(packet[19]);
                SportType.GuestShotOnes = OESAscii(packet[20]);
                SportType.GuestSaves = string.Format("{0}{1}", OESAscii(packet[21]), OESAscii(packet[22]));
                SportType.HomeCornerKicks = string.Format("{0}{1}", OESAscii(packet[15]), OESAscii(packet[16]));
                SportType.GuestCornerKicks = string.Format("{0}{1}", OESAscii(packet[23]), OESAscii(packet[24]));
                SportType.HomeTimeouts = ' ';
                SportType.GuestTimeouts = ' ';
                SportType.Period = OESAscii(packet[6]);
                SportType.HomePenalties = string.Format("{0}{1}", OESAscii(packet[17]), OESAscii(packet[18]));
                SportType.GuestPenalties = string.Format("{0}{1}", OESAscii(packet[25]), OESAscii(packet[26]));
            }
            return SportType;
        }
    }
}
