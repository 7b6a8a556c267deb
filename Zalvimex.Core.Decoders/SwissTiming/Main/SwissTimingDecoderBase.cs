/*
 * Shared parsing for Swiss Timing decoders. It provides a sport object that is created once and
 * changed across packets, routes team names by their packet offset, and parses the clock by
 * reading the separator character to choose the layout.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.SwissTiming.Main
{
    public class SwissTimingDecoderBase<T> : DecoderCommon where T : Contracts.Sport, new()
    {
        protected const int HomePacketIndex = 2;
        protected const int VisitorPacketIndex = 14;

        protected readonly T SportType;


        #region Design

        public SwissTimingDecoderBase()
        {
            SportType = new T();
        }

        #endregion

        #region Implementation

        internal void SetName(Sport sport, byte[] packet, int offset)
        {
            // A blank first character means there is no name in that slot, so the stored name
            // stays as it is.
            if (Ascii(packet[offset]) == ' ')
            {
                return;
            }

            // Only offset 2 counts as home; any other offset, not just 14, goes to the visitor.
            if (offset == HomePacketIndex)
            {
                SetHomeName(sport, packet, Ascii, offset);
            }
            else
            {
                SetVisitorName(sport, packet, Ascii, offset);
            }
        }

        internal void SetClock(byte[] packet)
        {
            // Byte 4 holds the separator. ':' gives minutes and seconds from bytes 2, 3, 5 and 6,
            // so '12:34' reads as 12 minutes 34 seconds. '.' gives seconds and tenths from bytes
            // 2, 3 and 5 with the minutes zeroed, so '45.6' reads as 45.6 seconds. Any other
            // character is stored as ClockMode and read with the minutes:seconds layout.
            if (Ascii(packet[4]) == ':')
            {
                SportType.ClockMinutesTens = Ascii(packet[2]);
                SportType.ClockMinutesOnes = Ascii(packet[3]);
                SportType.ClockSecondTens = Ascii(packet[5]);
                SportType.ClockSecondOnes = Ascii(packet[6]);
                SportType.ClockTenthsSecond = '0';
                SportType.ClockMode = ':';
            }
            else if (Ascii(packet[4]) == '.')
            {
                SportType.ClockMinutesTens = '0';
                SportType.ClockMinutesOnes = '0';
                SportType.ClockSecondTens = Ascii(packet[2]);
                SportType.ClockSecondOnes = Ascii(packet[3]);
                SportType.ClockTenthsSecond = Ascii(packet[5]);
                SportType.ClockMode = '.';
            }
            else
            {
                SportType.ClockMinutesTens = Ascii(packet[2]);
                SportType.ClockMinutesOnes = Ascii(packet[3]);
                SportType.ClockMode = Ascii(packet[4]);
                SportType.ClockSecondTens = Ascii(packet[5]);
                SportType.ClockSecondOnes = Ascii(packet[6]);
                SportType.ClockTenthsSecond = '0';
            }
        }

        #endregion
    }
}
