/*
 * Turns one framed scoreboard packet at a time into in-place updates on the inherited Sport record
 * for hockey or lacrosse, tagged with the event type given at construction. Decode branches on the
 * type byte at packet[0]. 0x01 sets shot clock, clock mode and run/stop status, 0x11 sets
 * timeouts, and 0x47 sets game clock, scores, period and horn. 0x48 and 0x49 set the home and
 * guest penalty slots and shots on goal. A field is written only when the length byte says the
 * packet reaches it, so anything a packet omits keeps its earlier value, and the clock layout in
 * 0x47 follows the ClockMode stored by an earlier 0x01 packet.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class HockeyLacrosse5000Decoder : DecoderBase<HockeyLacrosse>, IDecoder, IDisposable
    {
        /// <summary>
        /// Event type stamped onto Sport.EventId at the start of every Decode call, so this one
        /// byte layout can report whichever event the caller passed in.
        /// </summary>
        private readonly EventType _eventType;

        public HockeyLacrosse5000Decoder(EventType eventType)
        {
            _eventType = eventType;
        }

        /// <summary>
        /// Returns Sport after updating it in place; packet types other than 0x01, 0x11, 0x47, 0x48
        /// and 0x49 change nothing but EventId.
        /// </summary>
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = _eventType;
            var packetType = packet[0];
            // packet[1] is the length byte; adding 5 gives the byte count that
            // ProtocolV3.FramePackage copies before it appends the 0x55 0xAA pair, so length is
            // the packet size without that pair. Example: packet[1] = 8 gives length 13.
            var length = packet[1] + 5;
            switch (packetType)
            {
                case 0x01:
                    // Each guard in this file has the form length > i + 1 before reading
                    // packet[i], which keeps the last byte ahead of the trailer out of every
                    // field. Example: packet[1] = 6 gives length 11, so packet[9] is read for the
                    // shot clock tens but packet[10] is not, and ShotClockOnes keeps its old
                    // value.
                    if (length > 10)
                    {
                        Sport.ShotClockTens = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.ShotClockOnes = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 9)
                    {
                        // A zero byte selects '.' mode (seconds and tenths) and any other value
                        // selects ':' mode (minutes and seconds); later 0x47 packets lay out their
                        // clock digits according to this stored value.
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                    }
                    if (length > 12)
                    {
                        // Only bit 6 (value 64) is tested: clear stores 'R', set stores 'S', and
                        // the other bits of packet[11] are ignored. Both possible results are
                        // handled, so the status is always written once the guard passes.
                        switch (packet[11] & 64)
                        {
                            case 0:
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 64:
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                    }
                    break;
                case 0x11:
                    if (length > 14)
                    {
                        Sport.HomeTimeOut = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.GuestTimeOut = DecoderCommon.Digit(packet[14]);
                    }
                    break;
                case 0x47:
                    // Branches on the stored ClockMode rather than on this packet, so the same
                    // bytes mean different things. Example: bytes 5 to 8 that decode to 1, 2, 3, 4
                    // give 00 minutes, 12 seconds and tenths 3 in '.' mode, but 12 minutes, 34
                    // seconds and tenths '0' in ':' mode.
                    if (Sport.ClockMode == '.')
                    {
                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';
                        if (length > 6)
                        {
                            Sport.ClockSecondTens = DecoderCommon.Digit(packet[5]);
                        }
                        if (length > 7)
                        {
                            Sport.ClockSecondOnes = DecoderCommon.Digit(packet[6]);
                        }
                        if (length > 8)
                        {
                            Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[7]);
                        }
                    }
                    else
                    {
                        if (length > 6)
                        {
                            Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                        }
                        if (length > 7)
                        {
                            Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                        }
                        if (length > 8)
                        {
                            Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                        }
                        if (length > 9)
                        {
                            Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                        }
                        Sport.ClockTenthsSecond = '0';
                    }
                    // Score bytes sit at fixed offsets 9 to 12 whichever clock mode applies; in
                    // '.' mode packet[8] is read by neither clock branch.
                    if (length > 10)
                    {
                        Sport.HomeScoreTens = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.HomeScoreOnes = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 12)
                    {
                        Sport.GuestScoreTens = DecoderCommon.Digit(packet[11]);
                    }
                    if (length > 13)
                    {
                        Sport.GuestScoreOnes = DecoderCommon.Digit(packet[12]);
                    }
                    // The period lies well past the other fields at packet[20], so a short 0x47
                    // packet can update clock and scores while Period keeps its old value.
                    if (length > 21)
                    {
                        Sport.Period = DecoderCommon.Digit(packet[20]);
                    }
                    // Only bit 7 (value 128) of packet[13] drives the horn: 'H' when set, a blank
                    // when clear, and its low bits are not read here.
                    if (length > 14)
                    {
                        if ((packet[13] & 128) != 0)
                        {
                            Sport.Horn = 'H';
                        }
                        else
                        {
                            Sport.Horn = ' ';
                        }
                    }
                    break;
                // Home penalty layout: bytes 5-6 player number, 7 minutes ones, 8-9 seconds, then
                // the same five-byte pattern at 10-14 for the second slot and shots on goal at
                // 15-16.
                case 0x48:
                    if (length > 6)
                    {
                        Sport.HomePenaltyPlayer1Tens = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.HomePenaltyPlayer1Ones = DecoderCommon.Digit(packet[6]);
                    }
                    // No byte is read for the minutes tens digit; it is blanked on each 0x48
                    // packet, so a penalty time shows at most one minutes digit.
                    Sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
                    if (length > 8)
                    {
                        Sport.HomePenaltyPlayer1ClockMinutesOnes = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.HomePenaltyPlayer1ClockSecondTens = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 10)
                    {
                        Sport.HomePenaltyPlayer1ClockSecondOnes = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.HomePenaltyPlayer2Tens = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 12)
                    {
                        Sport.HomePenaltyPlayer2Ones = DecoderCommon.Digit(packet[11]);
                    }
                    Sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
                    if (length > 13)
                    {
                        Sport.HomePenaltyPlayer2ClockMinutesOnes = DecoderCommon.Digit(packet[12]);
                    }
                    if (length > 14)
                    {
                        Sport.HomePenaltyPlayer2ClockSecondTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.HomePenaltyPlayer2ClockSecondOnes = DecoderCommon.Digit(packet[14]);
                    }
                    if (length > 16)
                    {
                        Sport.HomeShotOnGoalTens = DecoderCommon.Digit(packet[15]);
                    }
                    if (length > 17)
                    {
                        Sport.HomeShotOnGoalOnes = DecoderCommon.Digit(packet[16]);
                    }
                    // The third penalty slot is not filled from this packet; all six of its
                    // characters are blanked on every 0x48 packet, clearing whatever was stored
                    // there before.
                    Sport.HomePenaltyPlayer3Tens = ' ';
                    Sport.HomePenaltyPlayer3Ones = ' ';
                    Sport.HomePenaltyPlayer3ClockMinutesTens = ' ';
                    Sport.HomePenaltyPlayer3ClockMinutesOnes = ' ';
                    Sport.HomePenaltyPlayer3ClockSecondTens = ' ';
                    Sport.HomePenaltyPlayer3ClockSecondOnes = ' ';
                    break;
                // Mirror of 0x48 for the guest side, with the same byte offsets, the same blanked
                // minutes tens digits and the same cleared third slot.
                case 0x49:
                    if (length > 6)
                    {
                        Sport.GuestPenaltyPlayer1Tens = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.GuestPenaltyPlayer1Ones = DecoderCommon.Digit(packet[6]);
                    }
                    Sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                    if (length > 8)
                    {
                        Sport.GuestPenaltyPlayer1ClockMinutesOnes = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.GuestPenaltyPlayer1ClockSecondTens = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 10)
                    {
                        Sport.GuestPenaltyPlayer1ClockSecondOnes = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.GuestPenaltyPlayer2Tens = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 12)
                    {
                        Sport.GuestPenaltyPlayer2Ones = DecoderCommon.Digit(packet[11]);
                    }
                    Sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                    if (length > 13)
                    {
                        Sport.GuestPenaltyPlayer2ClockMinutesOnes = DecoderCommon.Digit(packet[12]);
                    }
                    if (length > 14)
                    {
                        Sport.GuestPenaltyPlayer2ClockSecondTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.GuestPenaltyPlayer2ClockSecondOnes = DecoderCommon.Digit(packet[14]);
                    }
                    if (length > 16)
                    {
                        Sport.GuestShotOnGoalTens = DecoderCommon.Digit(packet[15]);
                    }
                    if (length > 17)
                    {
                        Sport.GuestShotOnGoalOnes = DecoderCommon.Digit(packet[16]);
                    }
                    Sport.GuestPenaltyPlayer3Tens = ' ';
                    Sport.GuestPenaltyPlayer3Ones = ' ';
                    Sport.GuestPenaltyPlayer3ClockMinutesTens = ' ';
                    Sport.GuestPenaltyPlayer3ClockMinutesOnes = ' ';
                    Sport.GuestPenaltyPlayer3ClockSecondTens = ' ';
                    Sport.GuestPenaltyPlayer3ClockSecondOnes = ' ';
                    break;
            }
            return Sport;
        }
    }
}
