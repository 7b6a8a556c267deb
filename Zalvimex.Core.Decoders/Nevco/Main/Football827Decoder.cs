/*
 * Decodes a fixed-layout football packet into the display characters of one reused Football
 * object, reading bytes up to index 33. Several bytes carry more than one field. Byte 17 feeds
 * both the clock minutes and the ball-on digits, and byte 11 holds the possession bits. Bytes 21,
 * 31 and 33 supply clock or score digits as well as timeout or to-go digits, read through
 * different Bcd overloads.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;
using static Zalvimex.Core.Decoders.Utilities.Util;

namespace Zalvimex.Core.Decoders.Nevco.Main
{
    public class Football827Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Shared across calls: Decode overwrites this object and returns the same reference each
        /// time.
        /// </summary>
        private readonly Football _sport;

        /// <summary>
        /// Constructor
        /// </summary>
        public Football827Decoder()
        {
            _sport = new Football();
        }

        /// <summary>
        /// Decode a packet
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            // Byte 17 is also read for BallOnOnes below, and the 0x0f mask keeps only its low four
            // bits for this test. For example, minute chars '0' and '3' give "03", which is 3, so
            // the mm:ss layout is used.
            if (StringToInt(new string(Bcd((byte)(packet[17] & 0x0f)), 1) +
                    new string(Bcd(packet[19]), 1)) > 0)
            {
                _sport.ClockMode = ':';

                _sport.ClockMinutesTens = Bcd(packet[17]);
                _sport.ClockMinutesOnes = Bcd(packet[19]);
                _sport.ClockSecondTens = Bcd(packet[21]);
                _sport.ClockSecondOnes = Bcd(packet[23]);
                _sport.ClockTenthsSecond = '0';
            }
            else
            {
                // Below one minute, seconds move into the seconds fields and byte 32 provides the
                // tenths digit.
                _sport.ClockMode = '.';

                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Bcd(packet[21]);
                _sport.ClockSecondOnes = Bcd(packet[23]);
                _sport.ClockTenthsSecond = Bcd(packet[32]);
            }

            _sport.HomeScoreTens = Bcd(packet[15]);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[13]);

            _sport.GuestScoreTens = Bcd(packet[33]);

            _sport.GuestScoreOnes = BcdZeroBlank(packet[31]);

            // Bit 0x02 of byte 11 drives the home arrow and bit 0x04 drives the guest arrow.
            _sport.HomePossession = (packet[11] & 0x02) != 0 ? '<' : ' ';
            _sport.GuestPossession = (packet[11] & 0x04) != 0 ? '>' : ' ';

            // When all four low bits are set, only the home arrow is shown: 0x0F gives '<' and a
            // blank guest arrow, while 0x06 shows both arrows.
            if ((packet[11] & 0x0f) == 0x0f)
            {
                _sport.GuestPossession = ' ';
            }

            _sport.BallOnTens = Bcd(packet[19], 1);
            _sport.BallOnOnes = Bcd(packet[17], 1);

            _sport.PlayClockTens = Bcd(packet[4]);
            _sport.PlayClockOnes = Bcd(packet[6]);

            _sport.Down = Bcd(packet[27], 1);

            _sport.ToGoTens = Bcd(packet[33], 1);
            _sport.ToGoOnes = Bcd(packet[31], 1);

            _sport.Quarter = Bcd(packet[7]);

            _sport.HomeTimeouts = Bcd(packet[25], 1);
            _sport.GuestTimeouts = Bcd(packet[21], 1);

            return _sport;
        }
    }
}
