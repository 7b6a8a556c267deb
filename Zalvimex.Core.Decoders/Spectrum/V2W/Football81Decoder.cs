/*
 * Decodes one Spectrum football frame into the decoder's Football object by reading fixed byte
 * offsets through SpectrumAscii. Byte 12 picks the game-clock layout and carries the two
 * possession arrows. The other fields are single digit bytes for score, ball position, distance to
 * go, down, quarter, timeouts and play clock. The same object is refilled and returned on every
 * call, and the highest offset read is 26.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum.V2W
{
    internal class Football81Decoder : DecoderBase<Football>, IDecoder
    {

        public Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Football;
            const int MASK_TENTHS = 0x08;
            const byte POSSESSION_LEFT = 1;
            const byte POSSESSION_RIGHT = 2;
            // run clock and play clock

            // tenths digit 2 bytes; bit 8 of byte 12 set means minutes:seconds, as in the
            // basketball decoders, and clear means seconds and tenths
            if ((packet[12] & MASK_TENTHS) == 0)
            {
                // Minute digits are forced to '0' here and tenths to '0' in the other branch, so
                // both layouts fill all five clock fields.
                Sport.ClockMode = '.';
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                Sport.ClockSecondTens = SpectrumAscii(packet[1]);
                Sport.ClockSecondOnes = SpectrumAscii(packet[2]);
                Sport.ClockTenthsSecond = SpectrumAscii(packet[3]);
            }
            else
            {
                Sport.ClockMode = ':';
                Sport.ClockMinutesTens = SpectrumAscii(packet[1]);
                Sport.ClockMinutesOnes = SpectrumAscii(packet[2]);
                Sport.ClockSecondTens = SpectrumAscii(packet[3]);
                Sport.ClockSecondOnes = SpectrumAscii(packet[4]);
                Sport.ClockTenthsSecond = '0';
            }
            // possession
            if ((packet[12] & POSSESSION_LEFT) != 0)
            {
                Sport.HomePossession = '<';
            }
            else
            {
                Sport.HomePossession = ' ';
            }
            if ((packet[12] & POSSESSION_RIGHT) != 0)
            {
                Sport.GuestPossession = '>';
            }
            else
            {
                Sport.GuestPossession = ' ';
            }

            // footballScore
            Sport.HomeScoreTens = SpectrumAscii(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii(packet[6]);
            Sport.GuestScoreTens = SpectrumAscii(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii(packet[8]);

            //  distance to goal
            Sport.BallOnTens = SpectrumAscii(packet[15]);
            Sport.BallOnOnes = SpectrumAscii(packet[16]);

            //  distance to go
            Sport.ToGoTens = SpectrumAscii(packet[9]);
            Sport.ToGoOnes = SpectrumAscii(packet[10]);

            // Down, home timeouts, quarter and guest timeouts come from the consecutive bytes 21
            // to 24.
            Sport.Down = SpectrumAscii(packet[21]);
            Sport.HomeTimeouts = SpectrumAscii(packet[22]);
            Sport.Quarter = SpectrumAscii(packet[23]);
            Sport.GuestTimeouts = SpectrumAscii(packet[24]);

            // play clock
            Sport.PlayClockTens = SpectrumAscii(packet[25]);
            Sport.PlayClockOnes = SpectrumAscii(packet[26]);

            return Sport;
        }
    }
}
