/*
 * Decodes the pitch clock minute and second digits from subcode 0x0b packets into the baseball
 * state; all other subcodes only set EventId.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    public class BaseballPitchClockDecoder : DecoderBase<BaseballSoftball>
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
            // Each digit at index i needs length > i + 1. With packet[1] = 4 (length 9), bytes 5
            // to 7 are read and PitchClockSecondOnes is not touched.
            var length = packet[1] + 5;

            if (subCode == 0x0b) // clock
            {
                if (length > 6)
                {
                    Sport.PitchClockMinutesTens = DecoderCommon.Digit(packet[5]);
                }
                if (length > 7)
                {
                    Sport.PitchClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                }
                if (length > 8)
                {
                    Sport.PitchClockSecondTens = DecoderCommon.Digit(packet[7]);
                }
                if (length > 9)
                {
                    Sport.PitchClockSecondOnes = DecoderCommon.Digit(packet[8]);
                }
            }

            return Sport;
        }
    }
}
