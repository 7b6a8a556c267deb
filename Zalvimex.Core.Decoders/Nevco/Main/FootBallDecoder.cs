/*
 * Turns one fixed-layout scoreboard packet into football display characters and writes them into a
 * single Football object held by the decoder. Decode reads fixed byte positions up to index 33, so
 * a packet shorter than 34 bytes throws IndexOutOfRangeException. It first picks a minutes:seconds
 * or a seconds.tenths clock layout, then fills the scores, possession arrows, ball-on, play clock,
 * down, to-go, quarter and timeouts.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;
using static Zalvimex.Core.Decoders.Utilities.Util;

namespace Zalvimex.Core.Decoders.Nevco.Main
{
    public class FootBallDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// One instance is reused: each Decode call overwrites its fields and returns this same
        /// object, so a caller holding an earlier result sees it change.
        /// </summary>
        private readonly Football _sport;

        /// <summary>
        /// Constructor
        /// </summary>
        public FootBallDecoder()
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

            // Joins the two minute chars and parses them: '1' and '2' give "12", which is above
            // zero, so the mm:ss layout is used; "00" gives 0 and selects the sub-minute layout.
            if (StringToInt(new string(Bcd(packet[17]), 1) +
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
                // Under a minute, the minutes are forced to '0' and the tenths digit comes from
                // byte 32 instead of a fixed '0'.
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

            // Home uses the low two bits of byte 29 and guest the next two, so 0x04 gives ' ' and
            // '>', and 0x05 lights both arrows.
            _sport.HomePossession = (packet[29] & 0x03) != 0 ? '<' : ' ';
            _sport.GuestPossession = (packet[29] & 0x0C) != 0 ? '>' : ' ';

            _sport.BallOnTens = Bcd(packet[5]);
            _sport.BallOnOnes = Bcd(packet[3]);

            _sport.PlayClockTens = Bcd(packet[4]);
            _sport.PlayClockOnes = Bcd(packet[6]);

            _sport.Down = Bcd(packet[7]);

            _sport.ToGoTens = Bcd(packet[11]);
            _sport.ToGoOnes = Bcd(packet[9]);

            _sport.Quarter = Bcd(packet[27]);

            // Bytes 31 and 33 already supplied the guest score; here the one-argument overload
            // reads the timeout digits from them.
            _sport.HomeTimeouts = Bcd(packet[31], 1);
            _sport.GuestTimeouts = Bcd(packet[33], 1);

            return _sport;
        }
    }
}
