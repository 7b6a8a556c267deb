/*
 * Updates one Football object from three packet types: 0x01 sets the play clock and clock mode,
 * 0x0c sets the game clock, scores, possession and quarter, and 0x17 sets ball position, down and
 * distance. Both 0x01 and 0x0c act on the same object across calls, so the mode stored by an 0x01
 * packet decides how a later 0x0c packet's clock bytes are read. Other IDs only set EventId.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Runtime.ExceptionServices;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Football3000Decoder : DecoderBase<Football>, IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Football;
            var packetID = packet[0];
            var packetlen = packet[1] + 5;
            switch (packetID)
            {
                case 0x01:
                    if (packetlen > (5 + 5)) Sport.PlayClockTens = DecoderCommon.Digit(packet[9]);
                    if (packetlen > (5 + 6)) Sport.PlayClockOnes = DecoderCommon.Digit(packet[10]);
                    // Byte 8 equal to zero means '.' mode and any other value ':'. This packet
                    // does not read the game clock itself, so the mode takes effect on the next
                    // 0x0c packet.
                    if (packetlen > (5 + 4)) Sport.ClockMode = packet[8] == 0x00 ? '.' : ':';
                    break;

                case 0x0c:
                    // '.' mode reads bytes 5 to 7 as seconds and tenths with the minutes forced to
                    // '0'. Any other mode reads bytes 5 to 8 as minutes and seconds with tenths
                    // forced to '0'.
                    if (Sport.ClockMode == '.')
                    {
                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';
                        if (packetlen > (5 + 1)) Sport.ClockSecondTens = DecoderCommon.Digit(packet[5]);
                        if (packetlen > (5 + 2)) Sport.ClockSecondOnes = DecoderCommon.Digit(packet[6]);
                        if (packetlen > (5 + 3)) Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[7]);
                    }
                    else
                    {
                        if (packetlen > (5 + 1)) Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                        if (packetlen > (5 + 2)) Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                        if (packetlen > (5 + 3)) Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                        if (packetlen > (5 + 4)) Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                        Sport.ClockTenthsSecond = '0';
                    }
                    if (packetlen > (5 + 5)) Sport.HomeScoreTens = DecoderCommon.Digit(packet[9]);
                    if (packetlen > (5 + 6)) Sport.HomeScoreOnes = DecoderCommon.Digit(packet[10]);
                    if (packetlen > (5 + 7)) Sport.GuestScoreTens = DecoderCommon.Digit(packet[11]);
                    if (packetlen > (5 + 8)) Sport.GuestScoreOnes = DecoderCommon.Digit(packet[12]);

                    if (packetlen > (5 + 9))
                    {
                        // Possession uses an exact byte match, not a bit test: 0x07 gives home
                        // '<', 0x38 gives guest '>', and any other value, such as 0x0f, clears
                        // both.
                        Sport.HomePossession = packet[13] == 0x07 ? '<' : ' ';
                        Sport.GuestPossession = packet[13] == 0x38 ? '>' : ' ';
                    }
                    // Quarter needs packet[1] above 15 and is read from byte 19; bytes 14 to 18
                    // are not used.
                    if (packetlen > (5 + 15))
                    {
                        Sport.Quarter = DecoderCommon.Digit(packet[19]);
                    }
                    break;

                // Ball position, down and distance to go come from the consecutive digit bytes 5
                // to 9, each read only within the declared length.
                case 0x17:
                    if (packetlen > (5 + 1)) Sport.BallOnTens = DecoderCommon.Digit(packet[5]);
                    if (packetlen > (5 + 2)) Sport.BallOnOnes = DecoderCommon.Digit(packet[6]);
                    if (packetlen > (5 + 3)) Sport.Down = DecoderCommon.Digit(packet[7]);
                    if (packetlen > (5 + 4)) Sport.ToGoTens = DecoderCommon.Digit(packet[8]);
                    if (packetlen > (5 + 5)) Sport.ToGoOnes = DecoderCommon.Digit(packet[9]);
                    break;

                default: break;
            }
            return Sport;
        }
    }
}
