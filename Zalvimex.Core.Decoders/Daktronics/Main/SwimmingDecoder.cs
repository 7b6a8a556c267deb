/*
 * Updates the inherited Sport record for swimming, and only a 0x01 packet changes the clock; every
 * other type just tags the event.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class SwimmingDecoder : DecoderBase<SwimmingDetail>, IDecoder, IDisposable
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Swimming;
            // Four digits at bytes 5-8 become minutes and seconds with tenths forced to '0'; the
            // length byte is not checked.
            if (packet[0] == 0x01)  // set clock time
            {
                Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                Sport.ClockTenthsSecond = '0';
            }
            return Sport;
        }
    }
}
