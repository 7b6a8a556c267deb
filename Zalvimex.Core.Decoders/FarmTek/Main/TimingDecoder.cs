/*
 * Decodes a 7-byte FarmTek timing packet, one character per byte at indices 0 to 6, into a single
 * reused Timer built with OnlySecondsClock; each call overwrites all seven clock fields and
 * returns that same instance.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.FarmTek.Main
{
    internal class TimingDecoder : DecoderCommon, IDecoder
    {
        private readonly Timer _sport;
        public TimingDecoder()
        {
            _sport = new Timer(SbdataParseType.OnlySecondsClock);
        }
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Timer;
            _sport.ClockSecondHundreds = Ascii(packet[0]);
            _sport.ClockSecondTens = Ascii(packet[1]);
            _sport.ClockSecondOnes = Ascii(packet[2]);
            _sport.ClockMode = Ascii(packet[3]);
            _sport.ClockTenthsSecond = Ascii(packet[4]);
            _sport.ClockHundredths = Ascii(packet[5]);
            _sport.ClockMilliseconds = Ascii(packet[6]);

            return _sport;
        }
    }
}
