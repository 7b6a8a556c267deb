/*
 * Decodes a fixed-layout basketball frame by reading ASCII digits at set byte offsets into a
 * Basketball object that is kept between calls and returned each time. The value 32 at certain
 * offsets picks the layout for the clock and the home score. The clock status and period keep
 * their earlier values when their byte matches no case.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Westerstrand.Main
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // When byte 9 is 32, bytes 5, 6 and 8 hold seconds and tenths. Otherwise bytes 5, 6, 8
            // and 9 hold minutes and seconds. Byte 7, between the two pairs, is read below as the
            // clock status.
            if (packet[9] == 32)
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Ascii(packet[5]);
                _sport.ClockSecondOnes = Ascii(packet[6]);
                _sport.ClockTenthsSecond = Ascii(packet[8]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Ascii(packet[5]);
                _sport.ClockMinutesOnes = Ascii(packet[6]);
                _sport.ClockSecondTens = Ascii(packet[8]);
                _sport.ClockSecondOnes = Ascii(packet[9]);
                _sport.ClockTenthsSecond = '0';
            }

            // Only the values 65 and 66 change the clock status; any other byte leaves the
            // previous status.
            if (packet[7] == 65)
                _sport.InternalClockStatus = 'S';
            else if (packet[7] == 66)
                _sport.InternalClockStatus = 'R';

            if (Ascii(packet[15]) == '.')
            {
                _sport.ShotClockSecondTens = ' ';
                _sport.ShotClockSecondOnes = Ascii(packet[13]);
                _sport.ShotClockTenthsSecond = Ascii(packet[14]);
            }
            else
            {
                _sport.ShotClockSecondTens = Ascii(packet[13]);
                _sport.ShotClockSecondOnes = Ascii(packet[14]);
                _sport.ShotClockTenthsSecond = ' ';
            }

            // When byte 33 is 32, bytes 31 and 32 hold a two-digit home score and the hundreds
            // digit is blank. The guest score has no such case and always comes from bytes 34 to
            // 36.
            if (packet[33] == 32)
            {
                _sport.HomeScoreHundreds = ' ';
                _sport.HomeScoreTens = Ascii(packet[31]);
                _sport.HomeScoreOnes = Ascii(packet[32]);
            }
            else
            {
                _sport.HomeScoreHundreds = Ascii(packet[31]);
                _sport.HomeScoreTens = Ascii(packet[32]);
                _sport.HomeScoreOnes = Ascii(packet[33]);
            }

            _sport.GuestScoreHundreds = Ascii(packet[34]);
            _sport.GuestScoreTens = Ascii(packet[35]);
            _sport.GuestScoreOnes = Ascii(packet[36]);

            // When byte 74 is 32, the previous period is kept.
            if (packet[74] != 32)
            {
                _sport.Period = Ascii(packet[74]);
            }
            return _sport;
        }
    }
}
