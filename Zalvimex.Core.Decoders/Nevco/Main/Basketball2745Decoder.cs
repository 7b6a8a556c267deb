/*
 * Fills the common basketball fields through SetData, then overwrites fouls and timeouts with
 * reads that use argument 1. The foul tens digits are never set here.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Decoders.Utilities;

    public class Basketball2745Decoder : BasketballDecoderBase
    {

        public Basketball2745Decoder()
        {

        }
        public override Sport Decode(byte[] packet)
        {
            SetData(packet);
            Sport.HomeFoulOnes = Bcd(packet[11], 1);
            Sport.GuestFoulOnes = Bcd(packet[31], 1);
            Sport.HomeTimeouts = Bcd(packet[29], 1);
            Sport.GuestTimeouts = Bcd(packet[23], 1);
            return Sport;
        }
 
    }
}
