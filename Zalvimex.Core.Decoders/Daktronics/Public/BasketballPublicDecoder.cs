/*
 * Reads basketball state from one scoreboard text image by copying characters at fixed offsets
 * into a Basketball object owned by the decoder. Each Decode stamps the Basketball event id, fills
 * names through the DecoderCommon helpers and picks one of two clock layouts from the separator at
 * offset 2. It then copies the shot clock, three-digit scores, possession, timeouts, period,
 * bonus, team fouls, foul player, horn and ten player rows. The same object is refilled and
 * returned on every call, and the packet must reach offset 508.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class BasketballPublicDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Shared across calls, so a caller keeping a previous result sees it change on the next
        /// Decode.
        /// </summary>
        private readonly Basketball _sport;

        public BasketballPublicDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            char[] data = Util.Bytes2Chars(packet);
            _sport.EventId = EventType.Basketball;
            SetHomeName(_sport, data, p => p, 47);
            SetVisitorName(_sport, data, p => p, 67);
            // Only a space at offset 27 maps to 'R'; every other character maps to 'S'.
            if (data[27] == ' ')
            {
                _sport.InternalClockStatus = 'R';
            }
            else
            {
                _sport.InternalClockStatus = 'S';
            }
            _sport.ClockMode = data[2];
            // A '.' at offset 2 means seconds-and-tenths text such as "08.3", read as minutes
            // '0','0', seconds '0','8' and tenths '3'. Any other separator means minutes and
            // seconds, read from offsets 0, 1, 3 and 4 with tenths forced to '0'.
            if (_sport.ClockMode == '.')
            {
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = data[0];
                _sport.ClockSecondOnes = data[1];
                _sport.ClockTenthsSecond = data[3];
            }
            else
            {
                _sport.ClockMinutesTens = data[0];
                _sport.ClockMinutesOnes = data[1];
                _sport.ClockSecondTens = data[3];
                _sport.ClockSecondOnes = data[4];
                _sport.ClockTenthsSecond = '0';
            }
            _sport.ShotClockSecondTens = data[203];
            _sport.ShotClockSecondOnes = data[204];
            // Scores here carry a hundreds digit at 108 and 112, one character ahead of the tens
            // and ones pairs.
            _sport.HomeScoreHundreds = data[108];
            _sport.HomeScoreTens = data[109];
            _sport.HomeScoreOnes = data[110];
            _sport.GuestScoreHundreds = data[112];
            _sport.GuestScoreTens = data[113];
            _sport.GuestScoreOnes = data[114];
            _sport.HomePossession = data[209];
            _sport.GuestPossession = data[215];
            _sport.HomeTimeouts = data[122];
            _sport.GuestTimeouts = data[130];
            _sport.Period = data[142];
            _sport.HomeBonus = data[223];
            _sport.GuestBonus = data[230];
            _sport.HomeFoulTens = data[235];
            _sport.HomeFoulOnes = data[236];
            _sport.GuestFoulTens = data[237];
            _sport.GuestFoulOnes = data[238];
            _sport.FoulPlayerTens = data[255];
            _sport.FoulPlayerOnes = data[256];
            _sport.FoulPlayerNumberOfFouls = data[257];
            _sport.Horn = data[208];
            _sport.HomeFullTimeouts = data[115];
            _sport.HomePartialTimeouts = data[117];
            _sport.GuestFullTimeouts = data[123];
            _sport.GuestPartialTimeouts = data[125];
            // Player rows are seven characters apart. Home player n has its number at 297 + 7n and
            // 298 + 7n, its foul count at 300 + 7n and its points at 301 + 7n and 302 + 7n. Player
            // 1 therefore uses 304, 305, 307, 308 and 309.
            _sport.HomePlayer1 = new string(new[] { data[304], data[305] });
            _sport.HomePlayer1FoulNumber = data[307];
            _sport.HomePlayer1Points = new string(new[] { data[308], data[309] });
            _sport.HomePlayer2 = new string(new[] { data[311], data[312] });
            _sport.HomePlayer2FoulNumber = data[314];
            _sport.HomePlayer2Points = new string(new[] { data[315], data[316] });
            _sport.HomePlayer3 = new string(new[] { data[318], data[319] });
            _sport.HomePlayer3FoulNumber = data[321];
            _sport.HomePlayer3Points = new string(new[] { data[322], data[323] });
            _sport.HomePlayer4 = new string(new[] { data[325], data[326] });
            _sport.HomePlayer4FoulNumber = data[328];
            _sport.HomePlayer4Points = new string(new[] { data[329], data[330] });
            _sport.HomePlayer5 = new string(new[] { data[332], data[333] });
            _sport.HomePlayer5FoulNumber = data[335];
            _sport.HomePlayer5Points = new string(new[] { data[336], data[337] });
            // Guest rows follow the same seven-character stride, with player n starting at 468 +
            // 7n. Player 5 therefore ends at 508, the highest offset this decoder reads.
            _sport.GuestPlayer1 = new string(new[] { data[475], data[476] });
            _sport.GuestPlayer1FoulNumber = data[478];
            _sport.GuestPlayer1Points = new string(new[] { data[479], data[480] });
            _sport.GuestPlayer2 = new string(new[] { data[482], data[483] });
            _sport.GuestPlayer2FoulNumber = data[485];
            _sport.GuestPlayer2Points = new string(new[] { data[486], data[487] });
            _sport.GuestPlayer3 = new string(new[] { data[489], data[490] });
            _sport.GuestPlayer3FoulNumber = data[492];
            _sport.GuestPlayer3Points = new string(new[] { data[493], data[494] });
            _sport.GuestPlayer4 = new string(new[] { data[496], data[497] });
            _sport.GuestPlayer4FoulNumber = data[499];
            _sport.GuestPlayer4Points = new string(new[] { data[500], data[501] });
            _sport.GuestPlayer5 = new string(new[] { data[503], data[504] });
            _sport.GuestPlayer5FoulNumber = data[506];
            _sport.GuestPlayer5Points = new string(new[] { data[507], data[508] });

            return _sport;
        }
    }
}
