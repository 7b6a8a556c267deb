using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    /// <summary>
    /// Protocol decoder of Daktronics 8601 Timer. Actually implements the 8500 protocol spec,
    /// but mainly used to drive the 8601 Daktronics Timer.
    /// </summary>
    internal class Timer8601Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Internal frame to keep the lifetime of frame in the decoder itself.
        /// </summary>
        private readonly Contracts.Timer Sport;

        /// <summary>
        /// Each decoder instance owns one Timer state object, and every Decode call mutates and
        /// returns that same object, so values persist across packets until a later packet
        /// overwrites them.
        /// </summary>
        public Timer8601Decoder()
        {
            Sport = new Contracts.Timer(SbdataParseType.FullClock);
        }

        /// <summary>
        /// Decode the 8500 protocol packet and populate the Sport instance with the packets.
        /// Implementation only tries to read immediate changes in the frame and does not store
        /// the state for future decoding.
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public Sport Decode(byte[] packet)
        {
            // Set event type
            Sport.EventId = EventType.SingleTimer;

            // Determine the Data ID and Packet Length
            int packetId = packet[0];
            // Byte 1 counts the payload only; adding 5 gives the whole frame length, e.g.
            // packet[1] = 17 gives 22, so a guard like "packetlength > 21" makes index 20 the last
            // byte read.
            int packetlength = packet[1] + 5;
            switch (packetId)
            {
                case 1: // Main Clock
                    // Bit 6 of byte 11 carries the run state; the existing comments call 0 stopped
                    // and 64 running, yet 0 stores 'R' and 64 stores 'S'.
                    if (packetlength > 12)
                    {
                        // Clock State
                        switch ((int)packet[11] & 64)
                        {
                            case 0: // Clock is stopped
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 64: // Clock is running
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                    }

                    break;
                // Each clock digit is read only when the frame length reaches past its index, so a
                // short frame leaves the later digits at their previous values.
                case 12: // Main Clock
                    if (packetlength > 6)
                    {
                        Sport.ClockMinutesTens = Digit(packet[5]);
                    }

                    if (packetlength > 7)
                    {
                        Sport.ClockMinutesOnes = Digit(packet[6]);
                    }

                    if (packetlength > 8)
                    {
                        Sport.ClockSecondTens = Digit(packet[7]);
                    }

                    if (packetlength > 9)
                    {
                        Sport.ClockSecondOnes = Digit(packet[8]);
                    }

                    if (packetlength > 21)
                    {
                        Sport.ClockTenthsSecond = Digit(packet[20]);
                    }

                    // Hundredths are blanked only when ClockMode is 'R'; this decoder never sets
                    // ClockMode itself, so it depends on whatever value the Timer was built or
                    // left with.
                    if (Sport.ClockMode == 'R') Sport.ClockHundredths = ' ';
                    break;
                case 23:
                    // Packet 23 updates hundredths only while ClockMode is 'S', so the same field
                    // is driven by packet 12 in one mode and by packet 23 in the other.
                    if (Sport.ClockMode == 'S' && packetlength > 11)
                    {
                        Sport.ClockHundredths = Digit(packet[10]);
                    }

                    break;
                default:

                    break;
            }

            return Sport;
        }
    }
}
