/*
 * Maps a fixed-layout football packet onto one reused Football object. Bytes 4, 6, 8, 11, 16, 24,
 * 26 and 29 are each read twice, through Bcd with and without its second argument, and give two
 * display chars, usually the tens and ones of one field. The clock layout depends on byte 24. In
 * mm:ss mode, byte 26 holds the minutes and byte 24 the seconds; in sub-minute mode, byte 26 holds
 * the seconds and byte 24 the tenths.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Nevco.Main
{
    public class FootballMPC7Code1Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused for every call; each Decode overwrites it and returns the same reference.
        /// </summary>
        private readonly Football _sport;

        /// <summary>
        /// Constructor
        /// </summary>
        public FootballMPC7Code1Decoder()
        {
            _sport = new Football();
        }

        /// <summary>
        /// decode a packet
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public Sport Decode(byte[] packet)
        {

            _sport.EventId = EventType.Football;

            // A blank second char from byte 24 selects the seconds.tenths layout; any other char
            // keeps mm:ss with the tenths digit fixed at '0'.
            if (Bcd(packet[24], 1) != ' ')
            {
                _sport.ClockMode = ':';

                _sport.ClockMinutesTens = Bcd(packet[26]);
                _sport.ClockMinutesOnes = Bcd(packet[26], 1);
                _sport.ClockSecondTens = Bcd(packet[24]);
                _sport.ClockSecondOnes = Bcd(packet[24], 1);
                _sport.ClockTenthsSecond = '0';
            }
            else
            {
                _sport.ClockMode = '.';

                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Bcd(packet[26]);
                _sport.ClockSecondOnes = Bcd(packet[26], 1);
                _sport.ClockTenthsSecond = Bcd(packet[24]);
            }

            _sport.HomeScoreTens = Bcd(packet[8]);
            // BcdZeroBlank is used for the ones digits of both scores, while the tens digits use
            // plain Bcd.
            _sport.HomeScoreOnes = BcdZeroBlank(packet[8], 1);

            _sport.GuestScoreTens = Bcd(packet[6]);

            _sport.GuestScoreOnes = BcdZeroBlank(packet[6], 1);

            // Byte 14 is a bit field: 0x04 means home possession, 0x08 guest possession and 0x10
            // the flag. For example, 0x14 gives '<', ' ' and 'F'.
            _sport.HomePossession = (packet[14] & 0x04) == 0x04 ? '<' : ' ';
            _sport.GuestPossession = (packet[14] & 0x08) == 0x08 ? '>' : ' ';
            _sport.Flag = (packet[14] & 0x10) == 0x10 ? 'F' : ' ';
            _sport.PlayClockTens = Bcd(packet[16]);
            _sport.PlayClockOnes = Bcd(packet[16], 1);

            _sport.BallOnTens = Bcd(packet[4]);
            _sport.BallOnOnes = Bcd(packet[4], 1);

            _sport.Down = Bcd(packet[31]);

            _sport.ToGoTens = Bcd(packet[29]);
            _sport.ToGoOnes = Bcd(packet[29], 1);

            _sport.Quarter = Bcd(packet[33], 1);

            _sport.HomeTimeouts = Bcd(packet[11]);
            _sport.GuestTimeouts = Bcd(packet[11], 1);

            return _sport;
        }
    }
}
