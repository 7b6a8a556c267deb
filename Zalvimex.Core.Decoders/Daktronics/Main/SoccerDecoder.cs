/*
 * Updates the inherited Sport record for soccer from one framed packet per call, always tagged as
 * EventType.Soccer. 0x01 sets clock mode and run/stop status, and 0x0B sets game clock, scores and
 * period. 0x0C sets horn and shots, 0x0D corner kicks and 0x11 saves; 0x0E, 0x0F and 0x10 are
 * accepted but change nothing, like any unlisted type. Fields a short packet does not reach keep
 * their earlier values, and 0x0B reads its clock according to the ClockMode stored by the last
 * 0x01 packet.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class SoccerDecoder : DecoderBase<Soccer>, IDecoder, IDisposable
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Soccer;
            var packetType = packet[0];
            // Most fields below are read only when length exceeds their index by more than one, so
            // the byte just before the appended marker is not read for them.
            var length = packet[1] + 5;
            switch (packetType)
            {
                case 0x01:
                    // A zero packet[8] selects '.' mode (seconds and tenths), and any other value
                    // selects ':' mode (minutes and seconds).
                    if (length > 9)
                    {
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                    }
                    // Bit 6 (value 64) of packet[11] gives 'R' when clear and 'S' when set; other
                    // bits are ignored.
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
                case 0x0B:
                    // Example: bytes 5-8 decoding to 0, 5, 3, 2 give 05:32 with tenths '0' in ':'
                    // mode, but 00 minutes, 05 seconds and tenths 3 in '.' mode.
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
                    // Scores and period sit at bytes 15-19, after a gap at bytes 9-14 that this
                    // packet type does not read.
                    if (length > 16)
                    {
                        Sport.HomeScoreTens = DecoderCommon.Digit(packet[15]);
                    }
                    if (length > 17)
                    {
                        Sport.HomeScoreOnes = DecoderCommon.Digit(packet[16]);
                    }
                    if (length > 18)
                    {
                        Sport.GuestScoreTens = DecoderCommon.Digit(packet[17]);
                    }
                    if (length > 19)
                    {
                        Sport.GuestScoreOnes = DecoderCommon.Digit(packet[18]);
                    }
                    if (length > 20)
                    {
                        Sport.Period = DecoderCommon.Digit(packet[19]);
                    }
                    break;
                case 0x0C:
                    if (length > 14)
                    {
                        // Only bit 7 (value 128) of packet[13] is tested for the horn.
                        Sport.Horn = (packet[13] & 128) != 0 ? 'H' : ' ';
                    }
                    if (length > 16)
                    {
                        Sport.HomeShotTens = DecoderCommon.Digit(packet[15]);
                    }
                    if (length > 17)
                    {
                        Sport.HomeShotOnes = DecoderCommon.Digit(packet[16]);
                    }
                    if (length > 18)
                    {
                        Sport.GuestShotTens = DecoderCommon.Digit(packet[17]);
                    }
                    if (length > 19)
                    {
                        Sport.GuestShotOnes = DecoderCommon.Digit(packet[18]);
                    }
                    break;
                case 0x0D:
                    // Corner kicks are stored as two-character strings, home from bytes 15-16 and
                    // guest from 17-18, each pair written together or not at all.
                    if (length > 16)
                    {
                        Sport.HomeCornerKicks = string.Format("{0}{1}", DecoderCommon.Digit(packet[15]), DecoderCommon.Digit(packet[16]));
                    }
                    if (length > 18)
                    {
                        Sport.GuestCornerKicks = string.Format("{0}{1}", DecoderCommon.Digit(packet[17]), DecoderCommon.Digit(packet[18]));
                    }
                    break;
                case 0x11:
                    // Home saves come from bytes 7-8 and guest saves from 15-16, each pair written
                    // only when its guard passes.
                    if (length > 8)
                    {
                        Sport.HomeSaves = string.Format("{0}{1}", DecoderCommon.Digit(packet[7]), DecoderCommon.Digit(packet[8]));
                    }
                    if (length > 16)
                    {
                        Sport.GuestSaves = string.Format("{0}{1}", DecoderCommon.Digit(packet[15]), DecoderCommon.Digit(packet[16]));
                    }
                    break;
                case 0x0E:
                    break;
                case 0x0F:
                    break;
                case 0x10:
                    break;
            }
            return Sport;
        }
    }

}
