/*
 * Generic base for Eversan sport decoders. It holds one sport object of type T, created once and
 * rewritten by each decode, plus the two clock layouts that the sport decoders share. Both clock
 * methods apply the same rule: minutes:seconds when either minute digit is not '0', otherwise
 * seconds.tenths. They differ only in where the clock starts, at byte 6 for basketball and
 * football and at byte 5 for lacrosse and soccer.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class EversanDecoderBase<T> : DecoderCommon where T : Sport, new()
    {
        protected readonly T SportType;

        public EversanDecoderBase()
        {
            SportType = new T();
        }

        /// <summary>
        /// Reads the clock from bytes 6–10; the tenths come from byte 10 only when the minutes are
        /// 00.
        /// </summary>
        internal void SetClockBasketballAndFootball(byte[] packet)
        {
            if (EversanAscii(packet[6]) != '0' || EversanAscii(packet[7]) != '0')
            {
                SportType.ClockMode = ':';
                SportType.ClockMinutesTens = EversanAscii(packet[6]);
                SportType.ClockMinutesOnes = EversanAscii(packet[7]);
                SportType.ClockSecondTens = EversanAscii(packet[8]);
                SportType.ClockSecondOnes = EversanAscii(packet[9]);
                SportType.ClockTenthsSecond = '0';
            }
            else
            {
                SportType.ClockMode = '.';
                SportType.ClockMinutesTens = '0';
                SportType.ClockMinutesOnes = '0';
                SportType.ClockSecondTens = EversanAscii(packet[8]);
                SportType.ClockSecondOnes = EversanAscii(packet[9]);
                SportType.ClockTenthsSecond = EversanAscii(packet[10]);
            }
        }

        /// <summary>
        /// Same rule one byte earlier: bytes 5–9 decoding to '0','0','3','8','2' give 38.2, because
        /// both minute digits are '0'.
        /// </summary>
        internal void SetClockLacrosseAndSoccer(byte[] packet)
        {
            if (EversanAscii(packet[5]) != '0' || EversanAscii(packet[6]) != '0')
            {
                SportType.ClockMode = ':';
                SportType.ClockMinutesTens = EversanAscii(packet[5]);
                SportType.ClockMinutesOnes = EversanAscii(packet[6]);
                SportType.ClockSecondTens = EversanAscii(packet[7]);
                SportType.ClockSecondOnes = EversanAscii(packet[8]);
                SportType.ClockTenthsSecond = '0';
            }
            else
            {
                SportType.ClockMode = '.';
                SportType.ClockMinutesTens = '0';
                SportType.ClockMinutesOnes = '0';
                SportType.ClockSecondTens = EversanAscii(packet[7]);
                SportType.ClockSecondOnes = EversanAscii(packet[8]);
                SportType.ClockTenthsSecond = EversanAscii(packet[9]);
            }
        }
    }
}
