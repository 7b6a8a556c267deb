/*
 * SwimmingMixed wraps a SwimmingRows and a SwimmingEvent created in the constructor and outputs
 * whichever one PacketType selects. SetClocks copies the same packet clock characters into both
 * children, so either output carries the current clock.
 */
using System;


namespace Zalvimex.Core.Decoders.Contracts
{
    public class SwimmingMixed : Sport
    {
        public SwimmingPacketType PacketType;
        public SwimmingRows SwimmingRows;
        public SwimmingEvent SwimmingEvent;

        public SwimmingMixed()
        {
            SwimmingRows = new SwimmingRows();
            SwimmingEvent = new SwimmingEvent();
        }

        /// <summary>
        /// Reads indexes 10, 11, 13, 14, 16 and 17, skipping 12 and 15, so the array needs at least
        /// 18 elements.
        /// </summary>
        public void SetClocks(Char[] packetAsChars)
        {
            SwimmingRows.ClockMinutesTens = packetAsChars[10];
            SwimmingRows.ClockMinutesOnes = packetAsChars[11];
            SwimmingRows.ClockSecondTens = packetAsChars[13];
            SwimmingRows.ClockSecondOnes = packetAsChars[14];
            SwimmingRows.ClockTenthsSecond = packetAsChars[16];
            SwimmingRows.ClockHundreths = packetAsChars[17];

            SwimmingEvent.ClockMinutesTens = packetAsChars[10];
            SwimmingEvent.ClockMinutesOnes = packetAsChars[11];
            SwimmingEvent.ClockSecondTens = packetAsChars[13];
            SwimmingEvent.ClockSecondOnes = packetAsChars[14];
            SwimmingEvent.ClockTenthsSecond = packetAsChars[16];
            SwimmingEvent.ClockHundreths = packetAsChars[17];
        }

        public override char[] ParseToSbData()
        {
            // Delegates to the selected child and adopts its buffer as _sbdata. The header comes
            // from the child's own EventId, channel, BotNumberHex and TimeStamp, not from this
            // object's. Any other PacketType throws.
            switch (PacketType)
            {
                case SwimmingPacketType.Event:
                    _sbdata = SwimmingEvent.ParseToSbData();
                    return _sbdata;
                case SwimmingPacketType.Rows:
                    _sbdata = SwimmingRows.ParseToSbData();
                    return _sbdata;
                default:
                    throw new ArgumentOutOfRangeException(PacketType.ToString());
            }
        }

        /// <summary>
        /// Shallow copy: the clone shares the same child objects.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            return (SwimmingMixed)MemberwiseClone();
        }
    }
}
