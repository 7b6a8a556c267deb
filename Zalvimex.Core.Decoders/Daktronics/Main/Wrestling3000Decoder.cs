/*
 * Decodes a wrestling 3000 message: packet[0] picks the message type and packet[1] + 5 gives the
 * length used to guard each field. Within a type, each field is written only when that length is
 * larger than its threshold, so shorter messages update fewer fields. A type not listed sets only
 * EventId and ClockMode.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Wrestling3000Decoder : DecoderBase<Wrestling>, IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Wrestling;
            const decimal inningTimerOffset = 5;
            // Decimal arithmetic on a byte. For example, packet[1] = 6 gives len 11.
            var len = packet[1] + inningTimerOffset;
            Sport.ClockMode = ':';
            switch (packet[0])
            {
                case 14:
                    if (len > 16) Sport.HomeMatchScoreTens = DecoderCommon.Digit(packet[5]);
                    if (len > 16) Sport.HomeMatchScoreOnes = DecoderCommon.Digit(packet[6]);
                    if (len > 16) Sport.GuestMatchScoreTens = DecoderCommon.Digit(packet[14]);
                    if (len > 16) Sport.GuestMatchScoreOnes = DecoderCommon.Digit(packet[15]);
                    break;

                case 104:
                    // The advantage time and the home match digits use the same thresholds 18, 19
                    // and 20 in pairs, so len 20 sets four of the six fields.
                    if (len > 18) Sport.AdvantageTimeMinutesOnes = DecoderCommon.Digit(packet[17]);
                    if (len > 19) Sport.AdvantageTimeSecondTens = DecoderCommon.Digit(packet[18]);
                    if (len > 20) Sport.AdvantageTimeSecondOnes = DecoderCommon.Digit(packet[19]);
                    if (len > 18) Sport.HomeMatchHundreds = DecoderCommon.Digit(packet[5]);
                    if (len > 19) Sport.HomeMatchTens = DecoderCommon.Digit(packet[6]);
                    if (len > 20) Sport.HomeMatchOnes = DecoderCommon.Digit(packet[7]);
                    break;

                case 12:
                    // Bit 0x4 of byte 13 marks home advantage and bit 0x8 marks guest. Each shows
                    // as '*' when set, otherwise ' '.
                    if (len > 14) Sport.AdvantageHome = (packet[13] & 0x4) != 0 ? '*' : ' ';
                    if (len > 14) Sport.AdvantageGuest = (packet[13] & 0x8) != 0 ? '*' : ' ';
                    break;

                case 11:
                    // A field read from packet[i] requires len > i + 1. For example, len 11 fills
                    // the four clock digits and the home score tens, but not the home score ones.
                    if (len > 6) Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                    if (len > 7) Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                    if (len > 8) Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                    if (len > 9) Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                    if (len > 10) Sport.HomeScoreTens = DecoderCommon.Digit(packet[9]);
                    if (len > 11) Sport.HomeScoreOnes = DecoderCommon.Digit(packet[10]);
                    if (len > 12) Sport.GuestScoreTens = DecoderCommon.Digit(packet[11]);
                    if (len > 13) Sport.GuestScoreOnes = DecoderCommon.Digit(packet[12]);
                    if (len > 14) Sport.Period = DecoderCommon.Dak3000Period(packet[13]);
                    break;
            }

            return Sport;
        }
    }
}
