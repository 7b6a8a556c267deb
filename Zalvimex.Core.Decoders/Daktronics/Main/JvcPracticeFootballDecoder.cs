/*
 * Updates the inherited Sport record for football from one framed packet per call, always tagging
 * it as EventType.Football. The type byte picks the content: 0x01 carries play clock, clock mode
 * and run/stop status. 0x0F carries game clock, guest score, possession, timeouts and quarter, and
 * 0x10 carries ball position, down and distance. A field is written only when packet[1] + 5
 * exceeds its index by more than one, and 0x0F reads its clock digits according to the ClockMode
 * left by the last 0x01 packet.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class JvcPracticeFootballDecoder : DecoderBase<Football>, IDecoder, IDisposable
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Football;
            var packetType = packet[0];
            var length = packet[1] + 5;
            switch (packetType)
            {
                case 0x01:
                    // Each guard here reads packet[i] only when length > i + 1; for example
                    // packet[1] = 6 gives length 11, enough for packet[9] but not packet[10].
                    if (length > 10)
                    {
                        Sport.PlayClockTens = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.PlayClockOnes = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 9)
                    {
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                    }
                    if (length > 12)
                    {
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
                case 0x0F:
                    // Two clock layouts: '.' reads seconds and tenths from bytes 5-7 with minutes
                    // forced to '0', while ':' reads minutes and seconds from bytes 5-8 with
                    // tenths forced to '0'.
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
                    // Only the guest score is taken from this packet type, at bytes 13-14.
                    if (length > 14)
                    {
                        Sport.GuestScoreTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.GuestScoreOnes = DecoderCommon.Digit(packet[14]);
                    }
                    // packet[17] is matched as a whole value: 7 gives the home arrow '<' and 56
                    // the guest arrow '>'. Anything else, including 63 with both bit groups set,
                    // blanks both arrows.
                    if (length > 18)
                    {
                        Sport.HomePossession = packet[17] == 7 ? '<' : ' ';
                        Sport.GuestPossession = packet[17] == 56 ? '>' : ' ';
                    }
                    if (length > 19)
                    {
                        Sport.HomeTimeouts = DecoderCommon.Digit(packet[18]);
                    }
                    if (length > 20)
                    {
                        Sport.GuestTimeouts = DecoderCommon.Digit(packet[19]);
                    }
                    // Quarter comes from packet[15]; packet[16] is not read by this packet type.
                    if (length > 16)
                    {
                        Sport.Quarter = DecoderCommon.Digit(packet[15]);
                    }
                    break;
                case 0x10:
                    // Bytes 5-6 give ball position, 7 the down and 8-9 yards to go; this packet
                    // does not depend on ClockMode.
                    if (length > 6)
                    {
                        Sport.BallOnTens = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.BallOnOnes = DecoderCommon.Digit(packet[6]);
                    }
                    if (length > 8)
                    {
                        Sport.Down = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.ToGoTens = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 10)
                    {
                        Sport.ToGoOnes = DecoderCommon.Digit(packet[9]);
                    }
                    break;
            }
            return Sport;
        }
    }
}
