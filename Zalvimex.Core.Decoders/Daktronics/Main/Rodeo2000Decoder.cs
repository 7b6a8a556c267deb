/*
 * Updates the inherited Sport record for rodeo from one packet per call, with the clock always in
 * '.' mode. A 0x0C packet sets the run/stop status and milliseconds. A 0x0B packet sets the rider
 * number and uses that status, together with a change of rider, to decide whether the clock is
 * zeroed, loaded from the packet or left alone. PrevRiderNumber is copied at the end of every
 * call, which is what makes the rider comparison possible.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Rodeo2000Decoder : DecoderBase<Rodeo>, IDecoder, IDisposable
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Rodeo;
            var packetType = packet[0];
            var packetTypeSub = packet[1];
            Sport.ClockMode = '.';
            switch (packetType)
            {
                case 0x0B:
                    Sport.RiderNumber = string.Format("{0}{1}{2}{3}",
                        DecoderCommon.Digit(packet[5]),
                        DecoderCommon.Digit(packet[6]),
                        DecoderCommon.Digit(packet[7]),
                        DecoderCommon.Digit(packet[8]));
                    // A stopped clock is zeroed only when a new rider appears, and a running clock
                    // takes bytes 9-12 only while the rider is unchanged. A stopped clock with the
                    // same rider, or a running one with a new rider, keeps its previous digits.
                    if (Sport.InternalClockStatus == 'S' && Sport.RiderNumber != Sport.PrevRiderNumber)
                    {
                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';
                        Sport.ClockSecondTens = '0';
                        Sport.ClockSecondOnes = '0';
                        Sport.ClockTenthsSecond = '0';
                        Sport.ClockHundreths = '0';
                        Sport.ClockMilliSeconds = '0';
                    }
                    if (Sport.InternalClockStatus == 'R' && Sport.RiderNumber == Sport.PrevRiderNumber)
                    {
                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';
                        Sport.ClockSecondTens = DecoderCommon.Digit(packet[9]);
                        Sport.ClockSecondOnes = DecoderCommon.Digit(packet[10]);
                        Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[11]);
                        Sport.ClockHundreths = DecoderCommon.Digit(packet[12]);
                        Sport.ClockMilliSeconds = '0';
                    }
                    break;

                case 0x0C:
                    // A blank digit in packet[12] means running ('R'), and any digit means stopped
                    // ('S').
                    if (DecoderCommon.Digit(packet[12]) == ' ')
                    {
                        Sport.InternalClockStatus = 'R';
                    }
                    else
                    {
                        Sport.InternalClockStatus = 'S';
                    }
                    if (Sport.ClockHundreths != ' ')
                    {
                        var cSeconds = DecoderCommon.Digit(packet[12]);
                        Sport.ClockMilliSeconds = cSeconds == ' ' ? '0' : cSeconds;
                    }
                    else
                    {
                        Sport.ClockMilliSeconds = '0';
                    }
                    break;
            }
            Sport.PrevRiderNumber = Sport.RiderNumber;
            return Sport;
        }
    }
}
