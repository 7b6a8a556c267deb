/*
 * Turns a packet into a football record by reading fixed character offsets of the screen image.
 * Decode converts the bytes to characters, stamps the event type and lets base-class helpers fill
 * the team names. It then copies the clock, scores, possession, timeouts, quarter,
 * down-and-distance, per-quarter scores and statistics. Values are copied as raw characters or
 * short strings with no parsing, so blanks or non-digits pass through unchanged.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    /// <summary>
    /// Maps the merged screen image into a football record.
    /// </summary>
    internal class FootballPublicDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and returned by every Decode call, so a caller that keeps an earlier result
        /// sees it overwritten by the next decode.
        /// </summary>
        private readonly Football _sport;

        public FootballPublicDecoder()
        {
            _sport = new Football();
        }

        public Sport Decode(byte[] packet)
        {
            // The highest offset read is 310, so the image must hold at least 311 characters;
            // otherwise an index exception is thrown partway, leaving the record partly updated.
            char[] data = Util.Bytes2Chars(packet);
            _sport.EventId = EventType.Football;
            // Home and visitor names are read through base-class helpers starting at offsets 47
            // and 67, with an identity selector.
            SetHomeName(_sport, data, p => p, 47);
            SetVisitorName(_sport, data, p => p, 67);
            // Only a space at offset 27 gives 'R'; any other character there gives 'S'.
            if (data[27] == ' ')
            {
                _sport.InternalClockStatus = 'R';
            }
            else
            {
                _sport.InternalClockStatus = 'S';
            }
            _sport.ClockMode = data[2];
            // '.' at offset 2 means seconds and tenths are shown; otherwise offsets 0-1 and 3-4
            // hold minutes and seconds.
            if (_sport.ClockMode == '.')
            {
                // Example: "45.7" in offsets 0-3 gives minutes 00, seconds 45 and tenths 7.
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = data[0];
                _sport.ClockSecondOnes = data[1];
                _sport.ClockTenthsSecond = data[3];
            }
            else
            {
                // Example: "12:34" gives minutes 12, seconds 34 and tenths forced to '0'; any
                // separator other than '.' takes this branch.
                _sport.ClockMinutesTens = data[0];
                _sport.ClockMinutesOnes = data[1];
                _sport.ClockSecondTens = data[3];
                _sport.ClockSecondOnes = data[4];
                _sport.ClockTenthsSecond = '0';
            }
            _sport.PlayClockTens = data[203];
            _sport.PlayClockOnes = data[204];
            _sport.HomeScoreTens = data[109];
            _sport.HomeScoreOnes = data[110];
            _sport.GuestScoreTens = data[113];
            _sport.GuestScoreOnes = data[114];
            _sport.HomePossession = data[209];
            _sport.GuestPossession = data[214];
            _sport.HomeTimeouts = data[122];
            _sport.GuestTimeouts = data[130];
            _sport.Quarter = data[142];
            _sport.BallOnTens = data[219];
            _sport.BallOnOnes = data[220];
            _sport.Down = data[221];
            _sport.ToGoTens = data[224];
            _sport.ToGoOnes = data[225];
            // Quarter scores are two-character strings, two offsets per quarter: home uses 226-233
            // and visitor 246-253.
            _sport.HomeScoreQuarter1 = new string(new[] { data[226], data[227] });
            _sport.HomeScoreQuarter2 = new string(new[] { data[228], data[229] });
            _sport.HomeScoreQuarter3 = new string(new[] { data[230], data[231] });
            _sport.HomeScoreQuarter4 = new string(new[] { data[232], data[233] });
            _sport.VisitorScoreQuarter1 = new string(new[] { data[246], data[247] });
            _sport.VisitorScoreQuarter2 = new string(new[] { data[248], data[249] });
            _sport.VisitorScoreQuarter3 = new string(new[] { data[250], data[251] });
            _sport.VisitorScoreQuarter4 = new string(new[] { data[252], data[253] });
            // Yardage fields are four characters each, laid back to back from offset 266 to 289,
            // home first then visitor.
            _sport.HomeYardsRushing = new string(new[] { data[266], data[267], data[268], data[269] });
            _sport.HomeYardsPassing = new string(new[] { data[270], data[271], data[272], data[273] });
            _sport.HomeTotalYards = new string(new[] { data[274], data[275], data[276], data[277] });
            _sport.VisitorYardsRushing = new string(new[] { data[278], data[279], data[280], data[281] });
            _sport.VisitorYardsPassing = new string(new[] { data[282], data[283], data[284], data[285] });
            _sport.VisitorTotalYards = new string(new[] { data[286], data[287], data[288], data[289] });
            _sport.HomeTotalFirstDowns = new string(new[] { data[290], data[291] });
            _sport.VisitorTotalFirstDowns = new string(new[] { data[292], data[293] });
            _sport.Flag = data[310];

            return _sport;
        }
    }
}
