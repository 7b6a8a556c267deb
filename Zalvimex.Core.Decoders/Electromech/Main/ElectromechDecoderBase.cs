using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Electromech.Main
{
    /// <summary>
    /// Shared state for the Electromech decoders. A packet is the pair that ProtocolV2 frames:
    /// packet[0] is the address byte (high bit set: bits 0-4 the address, bit 5 the flag, bit 6 the
    /// value's high bit) and packet[1] the 7-bit value byte.
    /// </summary>
    public class ElectromechDecoderBase<T> : DecoderCommon where T : Sport, new()
    {
        protected T SportType;

        /// <summary>
        /// Clock being assembled: mode (':' or '.'), minute tens and ones, second tens and ones,
        /// tenths.
        /// </summary>
        protected char[] Clock = { ':', '0', '0', '0', '0', '0' };

        protected ElectromechDecoderBase()
        {
            SportType = new T();
        }

        protected static int GetAddressByte(byte[] packet) => packet[0] & 0x1F;

        protected static int GetFlagByte(byte[] packet) => (packet[0] >> 5) & 0x01;

        protected static byte GetValueToDecode(byte[] packet) => (byte)((packet[1] & 0x7F) | ((packet[0] & 0x40) << 1));

        /// <summary>
        /// Copies the assembled clock into the sport.
        /// </summary>
        protected void Correlate()
        {
            SportType.ClockMode = Clock[0];
            SportType.ClockMinutesTens = Clock[1];
            SportType.ClockMinutesOnes = Clock[2];
            SportType.ClockSecondTens = Clock[3];
            SportType.ClockSecondOnes = Clock[4];
            SportType.ClockTenthsSecond = Clock[5];
        }
    }
}
