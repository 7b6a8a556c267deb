/*
 * Copies only the running clock from one scoreboard text image into a SwimmingDetail object reused
 * across calls. It is always read as minutes, seconds and tenths from offsets 0, 1, 3, 4 and 6,
 * with no clock-mode check.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class SwimmingPublicDecoder : DecoderCommon, IDecoder
    {
        private readonly SwimmingDetail _sport;
        public SwimmingPublicDecoder()
        {
            this._sport = new SwimmingDetail();
        }
        public Sport Decode(byte[] packet)
        {
            char[] data = Util.Bytes2Chars(packet);

            this._sport.EventId = EventType.Swimming;

            this._sport.ClockMinutesTens = data[0];
            this._sport.ClockMinutesOnes = data[1];
            this._sport.ClockSecondTens = data[3];
            this._sport.ClockSecondOnes = data[4];
            this._sport.ClockTenthsSecond = data[6];

            return this._sport;
        }
    }
}
