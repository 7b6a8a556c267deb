/*
 * Decodes one water polo controller frame by switching on the packet ID in byte 0. ID 1 carries
 * the game clock, shot clock and running status; ID 11 carries the scores and period; and IDs 15
 * and 16 carry two home or guest penalty slots. Each value sits at a fixed offset guarded by the
 * length from byte 1 plus 5. Only the fields a frame carries are written onto the inherited Sport
 * object, which is returned.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    /// <summary>
    /// Protocol decoder of Daktronics 2000 WaterPolo controller. Might work for 2000, 4000 and
    /// 4500 series, but can't promise.
    /// </summary>
    internal class Waterpolo2000Decoder : DecoderBase<WaterPolo>
    {
        /// <summary>
        /// Decode the 8500 protocol packet and populate the Sport instance with the packets.
        /// Implementation only tries to read immediate changes in the frame and does not store
        /// the state for future decoding.
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public override Sport Decode(byte[] packet)
        {
            // Set event type
            Sport.EventId = EventType.WaterPolo;

            // Determine the Data ID and Packet Length
            int packetId = packet[0];
            // A field at index i is read only when packetlength > i + 1, meaning byte 1 must be at
            // least i - 3. For example, byte 1 of 4 gives a length of 9, which reaches index 7 but
            // not 8.
            int packetlength = packet[1] + 5;
            switch (packetId)
            {
                case 1: // Main Clock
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
                        // ClockMode is taken from the same byte as the seconds ones digit: zero
                        // gives '.', and any other value gives ':'.
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                    }

                    // The shot clock and status share this frame with the game clock, so a short
                    // ID 1 frame can update the time but leave the shot clock and status as they
                    // were.
                    if (packetlength > 10)
                    {
                        Sport.ShotClockTens = Digit(packet[9]);
                    }

                    if (packetlength > 11)
                    {
                        Sport.ShotClockOnes = Digit(packet[10]);
                    }

                    // Only bit 64 of byte 11 is examined, and the other bits of that byte never
                    // change the status.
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
                case 11: // Main Score
                    // Scores start at byte 9, and bytes 5 to 8 of this frame are not read.
                    if (packetlength > 10)
                    {
                        Sport.HomeScoreTens = Digit(packet[9]);
                    }

                    if (packetlength > 11)
                    {
                        Sport.HomeScoreOnes = Digit(packet[10]);
                    }

                    if (packetlength > 12)
                    {
                        Sport.GuestScoreTens = Digit(packet[11]);
                    }

                    if (packetlength > 13)
                    {
                        Sport.GuestScoreOnes = Digit(packet[12]);
                    }

                    // The period at byte 13 needs a packetlength of at least 15, meaning byte 1 is
                    // 10 or more.
                    if (packetlength > 14)
                    {
                        Sport.Period = Digit(packet[13]);
                    }

                    break;
                case 16:
                    // Each penalty slot is a two-digit player number followed by two seconds
                    // digits. Byte 9, between the two slots, is skipped, so slot 2 starts at byte
                    // 10.
                    if (packetlength > 6)
                    {
                        Sport.GuestPenaltyPlayer1Tens = Digit(packet[5]);
                    }

                    if (packetlength > 7)
                    {
                        Sport.GuestPenaltyPlayer1Ones = Digit(packet[6]);
                    }

                    // The penalty frame carries no minutes, so both minute digits are blanked to a
                    // space on every ID 16 frame, even when the frame is too short to supply the
                    // seconds.
                    Sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                    Sport.GuestPenaltyPlayer1ClockMinutesOnes = ' ';
                    if (packetlength > 8)
                    {
                        Sport.GuestPenaltyPlayer1ClockSecondTens = Digit(packet[7]);
                    }

                    if (packetlength > 9)
                    {
                        Sport.GuestPenaltyPlayer1ClockSecondOnes = Digit(packet[8]);
                    }

                    if (packetlength > 11)
                    {
                        Sport.GuestPenaltyPlayer2Tens = Digit(packet[10]);
                    }

                    if (packetlength > 12)
                    {
                        Sport.GuestPenaltyPlayer2Ones = Digit(packet[11]);
                    }

                    Sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                    Sport.GuestPenaltyPlayer2ClockMinutesOnes = ' ';
                    if (packetlength > 13)
                    {
                        Sport.GuestPenaltyPlayer2ClockSecondTens = Digit(packet[12]);
                    }

                    if (packetlength > 14)
                    {
                        Sport.GuestPenaltyPlayer2ClockSecondOnes = Digit(packet[13]);
                    }

                    break;
                case 15:
                    // Uses the same layout as ID 16, but for the home side.
                    if (packetlength > 6)
                    {
                        Sport.HomePenaltyPlayer1Tens = Digit(packet[5]);
                    }

                    if (packetlength > 7)
                    {
                        Sport.HomePenaltyPlayer1Ones = Digit(packet[6]);
                    }

                    Sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
                    Sport.HomePenaltyPlayer1ClockMinutesOnes = ' ';
                    if (packetlength > 8)
                    {
                        Sport.HomePenaltyPlayer1ClockSecondTens = Digit(packet[7]);
                    }

                    if (packetlength > 9)
                    {
                        Sport.HomePenaltyPlayer1ClockSecondOnes = Digit(packet[8]);
                    }

                    Sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
                    Sport.HomePenaltyPlayer2ClockMinutesOnes = ' ';
                    if (packetlength > 11)
                    {
                        Sport.HomePenaltyPlayer2Tens = Digit(packet[10]);
                    }

                    if (packetlength > 12)
                    {
                        Sport.HomePenaltyPlayer2Ones = Digit(packet[11]);
                    }

                    if (packetlength > 13)
                    {
                        Sport.HomePenaltyPlayer2ClockSecondTens = Digit(packet[12]);
                    }

                    if (packetlength > 14)
                    {
                        Sport.HomePenaltyPlayer2ClockSecondOnes = Digit(packet[13]);
                    }

                    break;
                default:

                    break;
            }

            // Returned even when the ID matched no case.
            return Sport;
        }
    }
}
