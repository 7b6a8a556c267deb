/*
 * Base for the OES decoders. It owns one Sport-derived object, created in the constructor, that
 * each subclass's Decode fills and returns. Its helpers turn 7-bit characters into display
 * characters, read a timeout count from two bits, and lay out the four clock bytes according to
 * whether the fourth is blank.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class OESDecoderBase<T> : DecoderCommon where T : Sport, new()
    {
        /// <summary>
        /// One instance per decoder, mutated in place, so fields a packet does not set keep their
        /// earlier values.
        /// </summary>
        protected readonly T SportType;

        public OESDecoderBase()
        {
            SportType = new T();
        }

        internal char OESAscii(byte d)
        {
            char c = ' ';
            try
            {
                // The top bit is masked off because it can carry a flag; VolleyballDecoder reads
                // bit 0x80 of byte 2 as the clock status. For example, 0xB5 reaches Ascii as 0x35.
                // A ':' result is turned into a blank, and an exception from Ascii is printed and
                // yields a blank.
                c = Ascii((byte)(d & 0x7F));
                if (c == ':')
                {
                    c = ' ';
                }
            }
            catch (Exception error)
            {
                Debug.Print("ProtocolDecoders.OESDecoderBase.OESAscii: " + error.Message);
            }
            return c;
        }

        internal char OESTimouts(byte d)
        {
            char c = ' ';
            try
            {
                // Bits 0x0C give a count from 0 to 3. For example, 0x0A & 0x0C = 0x08 gives '2'.
                switch ((byte)(d & 0x0C))
                {
                    case 0x00:
                        c = '0';
                        break;
                    case 0x04:
                        c = '1';
                        break;
                    case 0x08:
                        c = '2';
                        break;
                    case 0x0C:
                        c = '3';
                        break;
                }
            }
            catch (Exception error)
            {
                Debug.Print("ProtocolDecoders.OESDecoderBase.OES_Timeouts: " + error.Message);
            }
            return c;
        }

        internal void SetClock(byte[] packet)
        {
            // A blank fourth clock byte (byte 5) means bytes 2-4 are seconds tens, seconds ones
            // and tenths, with the minutes '0' and mode '.'. For example, '4', '5', '7', ' ' is
            // 45.7. Otherwise bytes 2-5 are mm:ss with tenths '0' and mode ':', so '1', '2', '3',
            // '0' is 12:30.
            if (OESAscii(packet[5]) == ' ')
            {
                SportType.ClockMinutesTens = '0';
                SportType.ClockMinutesOnes = '0';
                SportType.ClockSecondTens = OESAscii(packet[2]);
                SportType.ClockSecondOnes = OESAscii(packet[3]);
                SportType.ClockTenthsSecond = OESAscii(packet[4]);
                SportType.ClockMode = '.';
            }
            else
            {
                SportType.ClockMinutesTens = OESAscii(packet[2]);
                SportType.ClockMinutesOnes = OESAscii(packet[3]);
                SportType.ClockSecondTens = OESAscii(packet[4]);
                SportType.ClockSecondOnes = OESAscii(packet[5]);
                SportType.ClockTenthsSecond = '0';
                SportType.ClockMode = ':';
            }
        }
    }
}
