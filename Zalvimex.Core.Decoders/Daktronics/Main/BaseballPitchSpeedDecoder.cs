using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    /// <summary>
    /// Only subcode 0x01 is read; its three digits form the pitch speed string, for example "087".
    /// </summary>
    internal class BaseballPitchSpeedDecoder : DecoderBase<BaseballSoftball>
    {
        /// <summary>
        /// Decode packet
        /// </summary>
        /// <param name="packet">packet to apply Protocol</param>
        /// <returns>decoded object to be sent to mater</returns>
        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Baseball;
            var subCode = packet[0];
            var length = packet[1] + 5;

            if (subCode == 0x01)
            {
                // Bytes 6 to 8 are read without a length check.
                Sport.PitchSpeed = $"{DecoderCommon.Digit(packet[6])}{DecoderCommon.Digit(packet[7])}{DecoderCommon.Digit(packet[8])}";
            }

            return Sport;
        }
    }
}
