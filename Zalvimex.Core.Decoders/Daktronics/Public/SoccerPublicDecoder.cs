/*
 * Reads soccer state from one scoreboard text image into a Soccer object that the decoder owns and
 * refills on each Decode. It picks one of two clock layouts from the character at offset 2 and
 * copies scores, period, timeouts, possession and shot statistics from fixed offsets.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class SoccerPublicDecoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        public SoccerPublicDecoder()
        {
            _sport = new Soccer();
        }

        public Sport Decode(byte[] packet)
        {
            char[] data = Util.Bytes2Chars(packet);
            _sport.EventId = EventType.Soccer;
            SetHomeName(_sport, data, p => p, 47);
            SetVisitorName(_sport, data, p => p, 67);
            _sport.ClockMode = data[2];
            // A '.' means seconds and tenths, so "30.2" gives minutes '0','0', seconds '3','0' and
            // tenths '2'. Otherwise the clock reads minutes and seconds from offsets 0, 1, 3 and
            // 4, with tenths '0'.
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
            _sport.HomeScoreTens = data[109];
            _sport.HomeScoreOnes = data[110];
            _sport.GuestScoreTens = data[113];
            _sport.GuestScoreOnes = data[114];
            _sport.Period = data[142];
            _sport.HomeTimeouts = data[122];
            _sport.GuestTimeouts = data[130];
            _sport.HomePossession = data[200];
            _sport.GuestPossession = data[205];
            // Team statistics take two characters each, eleven offsets apart: home shots at 259,
            // saves at 270, corner kicks at 281 and penalties at 292. The guest block repeats the
            // pattern from 303 to 337.
            _sport.HomeShotTens = data[259];
            _sport.HomeShotOnes = data[260];
            _sport.HomeSaves = new string(new[] { data[270], data[271] });
            _sport.HomeCornerKicks = new string(new[] { data[281], data[282] });
            _sport.HomePenalties = new string(new[] { data[292], data[293] });
            _sport.GuestShotTens = data[303];
            _sport.GuestShotOnes = data[304];
            _sport.GuestSaves = new string(new[] { data[314], data[315] });
            _sport.GuestCornerKicks = new string(new[] { data[325], data[326] });
            _sport.GuestPenalties = new string(new[] { data[336], data[337] });

            return _sport;
        }
    }
}
