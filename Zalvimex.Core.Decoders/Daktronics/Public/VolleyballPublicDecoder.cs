/*
 * Reads a volleyball packet, converted to characters by Util.Bytes2Chars, into one Volleyball
 * object that each Decode call refills and returns. Characters are copied at fixed offsets exactly
 * as received, with no Digit4000 step. Team names come from SetHomeName and SetVisitorName. The
 * highest offset read directly is 469, so the packet must hold at least 470 characters or indexing
 * throws.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class VolleyballPublicDecoder : DecoderCommon, IDecoder
    {
        #region Constructors
        public VolleyballPublicDecoder()
        {
            _sport = new Volleyball();
        }

        #endregion

        #region Members

        private readonly Volleyball _sport;

        public Contracts.Sport Decode(byte[] packet)
        {
            var chars = Util.Bytes2Chars(packet);

            _sport.EventId = EventType.Volleyball;

            // Names start at offsets 47 and 67 and pass through unchanged, because the selector
            // returns each character as given.
            SetHomeName(_sport, chars, c => c, 47);
            SetVisitorName(_sport, chars, c => c, 67);

            if (chars[27] == ' ')
                _sport.InternalClockStatus = 'R';
            else
                _sport.InternalClockStatus = 'S';

            // Offset 2 is the clock separator. A '.' means seconds and tenths, so "45.7" takes 4,
            // 5 and 7 from offsets 0, 1 and 3 with minutes '0'. Any other separator means minutes
            // and seconds, so "12:34" takes 1, 2, 3 and 4 from offsets 0, 1, 3 and 4 with tenths
            // '0'.
            _sport.ClockMode = chars[2];
            if (_sport.ClockMode == '.')
            {
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = chars[0];
                _sport.ClockSecondOnes = chars[1];
                _sport.ClockTenthsSecond = chars[3];
            }
            else
            {
                _sport.ClockMinutesTens = chars[0];
                _sport.ClockMinutesOnes = chars[1];
                _sport.ClockSecondTens = chars[3];
                _sport.ClockSecondOnes = chars[4];
                _sport.ClockTenthsSecond = '0';
            }

            // Games won sit at 215 and 217, while the running score digits sit at 109-110 for home
            // and 113-114 for guest.
            _sport.HomeGamesWon = chars[215];

            _sport.HomeScoreTens = chars[109];
            _sport.HomeScoreOnes = chars[110];

            _sport.GuestGamesWon = chars[217];

            _sport.GuestScoreTens = chars[113];
            _sport.GuestScoreOnes = chars[114];

            _sport.HomeServe = chars[200];
            _sport.GuestServe = chars[207];

            _sport.HomeTimeout = chars[122];

            _sport.GuestTimeout = chars[130];

            // Each game score is two characters. Home games 1 to 4 fill offsets 221 to 228, and
            // guest games fill 241 to 248, two per game.
            _sport.HomeScoreGame1 = new string(new[] {chars[221], chars[222]});
            _sport.HomeScoreGame2 = new string(new[] {chars[223], chars[224]});
            _sport.HomeScoreGame3 = new string(new[] {chars[225], chars[226]});
            _sport.HomeScoreGame4 = new string(new[] {chars[227], chars[228]});

            _sport.GuestScoreGame1 = new string(new[] {chars[241], chars[242]});
            _sport.GuestScoreGame2 = new string(new[] {chars[243], chars[244]});
            _sport.GuestScoreGame3 = new string(new[] {chars[245], chars[246]});
            _sport.GuestScoreGame4 = new string(new[] {chars[247], chars[248]});

            _sport.Set = chars[220];

            _sport.Game = chars[142];

            // Each player is a seven-character block, with the number at block offsets 0 and 1,
            // kills at 3 and digs at 4 and 5. Home player 2 therefore starts at 262 + 7 = 269, and
            // player 6 starts at 297.
            _sport.HomePlayer1 = new string(new[] {chars[262], chars[263]});
            _sport.HomePlayer1Kills = chars[265];
            _sport.HomePlayer1Digs = new string(new[] {chars[266], chars[267]});

            _sport.HomePlayer2 = new string(new[] {chars[269], chars[270]});
            _sport.HomePlayer2Kills = chars[272];
            _sport.HomePlayer2Digs = new string(new[] {chars[273], chars[274]});

            _sport.HomePlayer3 = new string(new[] {chars[276], chars[277]});
            _sport.HomePlayer3Kills = chars[279];
            _sport.HomePlayer3Digs = new string(new[] {chars[280], chars[281]});

            _sport.HomePlayer4 = new string(new[] {chars[283], chars[284]});
            _sport.HomePlayer4Kills = chars[286];
            _sport.HomePlayer4Digs = new string(new[] {chars[287], chars[288]});

            _sport.HomePlayer5 = new string(new[] {chars[290], chars[291]});
            _sport.HomePlayer5Kills = chars[293];
            _sport.HomePlayer5Digs = new string(new[] {chars[294], chars[295]});

            _sport.HomePlayer6 = new string(new[] {chars[297], chars[298]});
            _sport.HomePlayer6Kills = chars[300];
            _sport.HomePlayer6Digs = new string(new[] {chars[301], chars[302]});


            // Guest players use the same seven-character blocks starting at 429, ending with
            // player 6 at 429 + 35 = 464.
            _sport.GuestPlayer1 = new string(new[] {chars[429], chars[430]});
            _sport.GuestPlayer1Kills = chars[432];
            _sport.GuestPlayer1Digs = new string(new[] {chars[433], chars[434]});

            _sport.GuestPlayer2 = new string(new[] {chars[436], chars[437]});
            _sport.GuestPlayer2Kills = chars[439];
            _sport.GuestPlayer2Digs = new string(new[] {chars[440], chars[441]});

            _sport.GuestPlayer3 = new string(new[] {chars[443], chars[444]});
            _sport.GuestPlayer3Kills = chars[446];
            _sport.GuestPlayer3Digs = new string(new[] {chars[447], chars[448]});

            _sport.GuestPlayer4 = new string(new[] {chars[450], chars[451]});
            _sport.GuestPlayer4Kills = chars[453];
            _sport.GuestPlayer4Digs = new string(new[] {chars[454], chars[455]});

            _sport.GuestPlayer5 = new string(new[] {chars[457], chars[458]});
            _sport.GuestPlayer5Kills = chars[460];
            _sport.GuestPlayer5Digs = new string(new[] {chars[461], chars[462]});

            _sport.GuestPlayer6 = new string(new[] {chars[464], chars[465]});
            _sport.GuestPlayer6Kills = chars[467];
            _sport.GuestPlayer6Digs = new string(new[] {chars[468], chars[469]});

            return _sport;
        }

        #endregion
    }
}
