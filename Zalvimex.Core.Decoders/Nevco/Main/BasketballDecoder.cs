/*
 * Adds fouls and timeouts after SetData fills the common basketball fields on the shared Sport
 * object.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Decoders.Utilities;

    public class BasketballDecoder : BasketballDecoderBase
    {

        public BasketballDecoder()
        {
        
        }
        public override Sport Decode( byte[] packet)
        {
            SetData(packet);
            // Foul tens is a single bit, so fouls show up to 19: bit 0x01 of byte 29 is home and
            // 0x02 is guest.
            Sport.HomeFoulTens = (packet[29] & 0x01) != 0 ? '1' : ' ';
            Sport.HomeFoulOnes = Bcd(packet[11], 0);
            Sport.GuestFoulTens = (packet[29] & 0x02) != 0 ? '1' : ' ';
            Sport.GuestFoulOnes = Bcd(packet[9], 0);
            Sport.GuestTimeouts = Bcd(packet[26], 0);
            Sport.HomeTimeouts = Bcd(packet[28], 0);
            return Sport;
        }
    }
}
