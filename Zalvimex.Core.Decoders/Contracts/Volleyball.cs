/*
 * Carries a volleyball match state (running score, games won, serve and timeout flags, per-game
 * scores, team names and per-player kills and digs) and packs it into fixed positions of the
 * scoreboard data buffer. ParseToSbData runs the two inherited setup calls, then writes each field
 * at hard-coded indices: single characters go through InsertCharData and multi-character values
 * through span inserts. SwapTeamInformation returns a copy with every home/guest pair exchanged,
 * so the same packing can show the teams on opposite sides. The running score strings are computed
 * from their tens and ones digits and are never stored.
 */
using System;

namespace Zalvimex.Core.Decoders.Contracts
{
    public class Volleyball : Sport
    {
        /// <summary>
        /// Two digit characters per team make up the running score. HomeScore and GuestScore
        /// concatenate them, e.g. '0' and '7' give "07", which fills the two-position spans 7–8 and
        /// 10–11.
        /// </summary>
        public char HomeScoreTens { get; set; }
        public char HomeScoreOnes { get; set; }
        public char GuestScoreTens { get; set; }
        public char GuestScoreOnes { get; set; }
        public char HomeGamesWon { get; set; }
        public string HomeScore { get { return string.Format("{0}{1}", HomeScoreTens, HomeScoreOnes); } }
        public char GuestGamesWon { get; set; }
        public string GuestScore { get { return string.Format("{0}{1}", GuestScoreTens, GuestScoreOnes); } }
        public char HomeServe { get; set; }
        public char GuestServe { get; set; }
        public char HomeTimeout { get; set; }
        public char GuestTimeout { get; set; }
        /// <summary>
        /// Per-game scores are plain strings, and each is given a two-position span, so two
        /// characters is the width the layout allows for each team and game.
        /// </summary>
        public string HomeScoreGame1 { get; set; }
        public string GuestScoreGame1 { get; set; }
        public string HomeScoreGame2 { get; set; }
        public string GuestScoreGame2 { get; set; }
        public string HomeScoreGame3 { get; set; }
        public string GuestScoreGame3 { get; set; }
        public string HomeScoreGame4 { get; set; }
        public string GuestScoreGame4 { get; set; }
        /// <summary>
        /// Each player has a number string, a one-character kills count and a digs string. They are
        /// packed as a five-position block: number 2, kills 1, digs 2.
        /// </summary>
        public string HomePlayer1 { get; set; }
        public char HomePlayer1Kills { get; set; }
        public string HomePlayer1Digs { get; set; }
        public string HomePlayer2 { get; set; }
        public char HomePlayer2Kills { get; set; }
        public string HomePlayer2Digs { get; set; }
        public string HomePlayer3 { get; set; }
        public char HomePlayer3Kills { get; set; }
        public string HomePlayer3Digs { get; set; }
        public string HomePlayer4 { get; set; }
        public char HomePlayer4Kills { get; set; }
        public string HomePlayer4Digs { get; set; }
        public string HomePlayer5 { get; set; }
        public char HomePlayer5Kills { get; set; }
        public string HomePlayer5Digs { get; set; }
        public string HomePlayer6 { get; set; }
        public char HomePlayer6Kills { get; set; }
        public string HomePlayer6Digs { get; set; }
        public string GuestPlayer1 { get; set; }
        public char GuestPlayer1Kills { get; set; }
        public string GuestPlayer1Digs { get; set; }
        public string GuestPlayer2 { get; set; }
        public char GuestPlayer2Kills { get; set; }
        public string GuestPlayer2Digs { get; set; }
        public string GuestPlayer3 { get; set; }
        public char GuestPlayer3Kills { get; set; }
        public string GuestPlayer3Digs { get; set; }
        public string GuestPlayer4 { get; set; }
        public char GuestPlayer4Kills { get; set; }
        public string GuestPlayer4Digs { get; set; }
        public string HomeScoreGame5 { get; set; }
        public string GuestScoreGame5 { get; set; }
        /// <summary>
        /// IsSet3, Set and Game are single characters placed at 106, 119 and 120. They have no
        /// home/guest counterpart, so SwapTeamInformation leaves them as copied.
        /// </summary>
        public char IsSet3 { get; set; }
        public char Set { get; set; }
        public char Game { get; set; }
        public string GuestPlayer5 { get; set; }
        public char GuestPlayer5Kills { get; set; }
        public string GuestPlayer5Digs { get; set; }
        public string GuestPlayer6 { get; set; }
        public char GuestPlayer6Kills { get; set; }
        public string GuestPlayer6Digs { get; set; }

        /// <summary>
        /// Parse Data that will be sent to scoreboards
        /// </summary>
        /// <returns>Data in a char Array</returns>
        public override char[] ParseToSbData()
        {
            //  Setup
            this.SetSbData();
            // Both inherited setup calls run before any field is written; new inserts belong after
            // them.
            this.SetClock();

            //  Parse to the SB data according to the NewTek specs
            this.InsertCharData(this.HomeGamesWon, 6);
            // Positions 6 to 15 hold the live state. Home games won and score come first (6, then
            // 7–8), then the guest's (9, then 10–11), then one flag each for serve and for
            // timeout, home before guest.
            this.InsertDataFromEndToStart(this.HomeScore, 7, 8);
            this.InsertCharData(this.GuestGamesWon, 9);
            this.InsertDataFromEndToStart(this.GuestScore, 10, 11);
            this.InsertCharData(this.HomeServe, 12);
            this.InsertCharData(this.GuestServe, 13);
            this.InsertCharData(this.HomeTimeout, 14);
            this.InsertCharData(this.GuestTimeout, 15);

            // Games 1 to 4 take four positions each, home pair then guest pair, running from 16 to
            // 31; e.g. game 3 covers 24–27.
            this.InsertDataFromEndToStart(this.HomeScoreGame1, 16, 17);
            this.InsertDataFromEndToStart(this.GuestScoreGame1, 18, 19);
            this.InsertDataFromEndToStart(this.HomeScoreGame2, 20, 21);
            this.InsertDataFromEndToStart(this.GuestScoreGame2, 22, 23);
            this.InsertDataFromEndToStart(this.HomeScoreGame3, 24, 25);
            this.InsertDataFromEndToStart(this.GuestScoreGame3, 26, 27);
            this.InsertDataFromEndToStart(this.HomeScoreGame4, 28, 29);
            this.InsertDataFromEndToStart(this.GuestScoreGame4, 30, 31);

            // Team names go through InsertData rather than the end-to-start call used for the
            // numeric fields, with eight positions each: home at 32–39, guest at 40–47.
            this.InsertData(this.HomeTeamName, 32, 39);
            this.InsertData(this.GuestTeamName, 40, 47);

            // Home players 1–6 occupy consecutive five-position blocks from 48 to 77. Player n
            // starts at 48 + 5·(n−1), e.g. player 6 starts at 73.
            this.InsertDataFromEndToStart(this.HomePlayer1, 48, 49);
            this.InsertCharData(this.HomePlayer1Kills, 50);
            this.InsertDataFromEndToStart(this.HomePlayer1Digs, 51, 52);
            this.InsertDataFromEndToStart(this.HomePlayer2, 53, 54);
            this.InsertCharData(this.HomePlayer2Kills, 55);
            this.InsertDataFromEndToStart(this.HomePlayer2Digs, 56, 57);
            this.InsertDataFromEndToStart(this.HomePlayer3, 58, 59);
            this.InsertCharData(this.HomePlayer3Kills, 60);
            this.InsertDataFromEndToStart(this.HomePlayer3Digs, 61, 62);
            this.InsertDataFromEndToStart(this.HomePlayer4, 63, 64);
            this.InsertCharData(this.HomePlayer4Kills, 65);
            this.InsertDataFromEndToStart(this.HomePlayer4Digs, 66, 67);
            this.InsertDataFromEndToStart(this.HomePlayer5, 68, 69);
            this.InsertCharData(this.HomePlayer5Kills, 70);
            this.InsertDataFromEndToStart(this.HomePlayer5Digs, 71, 72);
            this.InsertDataFromEndToStart(this.HomePlayer6, 73, 74);
            this.InsertCharData(this.HomePlayer6Kills, 75);
            this.InsertDataFromEndToStart(this.HomePlayer6Digs, 76, 77);

            // Guest players 1–4 continue at 78–97 with the same block shape; positions 98 to 101
            // are not written by this method.
            this.InsertDataFromEndToStart(this.GuestPlayer1, 78, 79);
            this.InsertCharData(this.GuestPlayer1Kills, 80);
            this.InsertDataFromEndToStart(this.GuestPlayer1Digs, 81, 82);
            this.InsertDataFromEndToStart(this.GuestPlayer2, 83, 84);
            this.InsertCharData(this.GuestPlayer2Kills, 85);
            this.InsertDataFromEndToStart(this.GuestPlayer2Digs, 86, 87);
            this.InsertDataFromEndToStart(this.GuestPlayer3, 88, 89);
            this.InsertCharData(this.GuestPlayer3Kills, 90);
            this.InsertDataFromEndToStart(this.GuestPlayer3Digs, 91, 92);
            this.InsertDataFromEndToStart(this.GuestPlayer4, 93, 94);
            this.InsertCharData(this.GuestPlayer4Kills, 95);
            this.InsertDataFromEndToStart(this.GuestPlayer4Digs, 96, 97);

            // Game 5 uses the same two-plus-two shape as games 1–4, but sits apart at 102–105,
            // directly before IsSet3 at 106.
            this.InsertDataFromEndToStart(this.HomeScoreGame5, 102, 103);
            this.InsertDataFromEndToStart(this.GuestScoreGame5, 104, 105);
            this.InsertCharData(this.IsSet3, 106);

            this.InsertCharData(this.Set, 119);
            this.InsertCharData(this.Game, 120);

            // Guest players 5 and 6 are placed apart from the other guests, at 121–130 after Set
            // and Game, with the same five-position block shape; player 6 therefore starts at 121
            // + 5 = 126.
            this.InsertDataFromEndToStart(this.GuestPlayer5, 121, 122);
            this.InsertCharData(this.GuestPlayer5Kills, 123);
            this.InsertDataFromEndToStart(this.GuestPlayer5Digs, 124, 125);
            this.InsertDataFromEndToStart(this.GuestPlayer6, 126, 127);
            this.InsertCharData(this.GuestPlayer6Kills, 128);
            this.InsertDataFromEndToStart(this.GuestPlayer6Digs, 129, 130);

            return this._sbdata;
        }

        /// <summary>
        /// MemberwiseClone copies every field first. Each home/guest pair is then crossed by
        /// reading from this, the unchanged original, so neither assignment of a pair overwrites
        /// the value the other needs, and no temporary is required.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            //  Create a new volleyball with swapped teams
            Volleyball volleyball = (Volleyball)this.MemberwiseClone();

            // Swapping the digit pairs is enough for HomeScore and GuestScore, because both are
            // computed from them; e.g. home "15" and guest "09" become home "09" and guest "15" on
            // the copy.
            volleyball.GuestScoreTens = this.HomeScoreTens;
            volleyball.HomeScoreTens = this.GuestScoreTens;

            volleyball.GuestScoreOnes = this.HomeScoreOnes;
            volleyball.HomeScoreOnes = this.GuestScoreOnes;

            volleyball.GuestGamesWon = this.HomeGamesWon;
            volleyball.HomeGamesWon = this.GuestGamesWon;

            volleyball.GuestServe = this.HomeServe;
            volleyball.HomeServe = this.GuestServe;

            volleyball.GuestTimeout = this.HomeTimeout;
            volleyball.HomeTimeout = this.GuestTimeout;

            // The team names are swapped along with the scores, so the name written at 32–39
            // always belongs to the score written at 7–8.
            volleyball.GuestTeamName = this.HomeTeamName;
            volleyball.HomeTeamName = this.GuestTeamName;


            volleyball.GuestScoreGame1 = this.HomeScoreGame1;
            volleyball.HomeScoreGame1 = this.GuestScoreGame1;

            volleyball.GuestScoreGame2 = this.HomeScoreGame2;
            volleyball.HomeScoreGame2 = this.GuestScoreGame2;

            volleyball.GuestScoreGame3 = this.HomeScoreGame3;
            volleyball.HomeScoreGame3 = this.GuestScoreGame3;

            volleyball.GuestScoreGame4 = this.HomeScoreGame4;
            volleyball.HomeScoreGame4 = this.GuestScoreGame4;

            volleyball.GuestScoreGame5 = this.HomeScoreGame5;
            volleyball.HomeScoreGame5 = this.GuestScoreGame5;


            // For each player slot the number, digs and kills move together, so home player n on
            // the copy is exactly guest player n of the original, and the reverse.
            volleyball.GuestPlayer1 = this.HomePlayer1;
            volleyball.HomePlayer1 = this.GuestPlayer1;
            volleyball.GuestPlayer1Digs = this.HomePlayer1Digs;
            volleyball.HomePlayer1Digs = this.GuestPlayer1Digs;
            volleyball.GuestPlayer1Kills = this.HomePlayer1Kills;
            volleyball.HomePlayer1Kills = this.GuestPlayer1Kills;

            volleyball.GuestPlayer2 = this.HomePlayer2;
            volleyball.HomePlayer2 = this.GuestPlayer2;
            volleyball.GuestPlayer2Digs = this.HomePlayer2Digs;
            volleyball.HomePlayer2Digs = this.GuestPlayer2Digs;
            volleyball.GuestPlayer2Kills = this.HomePlayer2Kills;
            volleyball.HomePlayer2Kills = this.GuestPlayer2Kills;

            volleyball.GuestPlayer3 = this.HomePlayer3;
            volleyball.HomePlayer3 = this.GuestPlayer3;
            volleyball.GuestPlayer3Digs = this.HomePlayer3Digs;
            volleyball.HomePlayer3Digs = this.GuestPlayer3Digs;
            volleyball.GuestPlayer3Kills = this.HomePlayer3Kills;
            volleyball.HomePlayer3Kills = this.GuestPlayer3Kills;

            volleyball.GuestPlayer4 = this.HomePlayer4;
            volleyball.HomePlayer4 = this.GuestPlayer4;
            volleyball.GuestPlayer4Digs = this.HomePlayer4Digs;
            volleyball.HomePlayer4Digs = this.GuestPlayer4Digs;
            volleyball.GuestPlayer4Kills = this.HomePlayer4Kills;
            volleyball.HomePlayer4Kills = this.GuestPlayer4Kills;

            volleyball.GuestPlayer5 = this.HomePlayer5;
            volleyball.HomePlayer5 = this.GuestPlayer5;
            volleyball.GuestPlayer5Digs = this.HomePlayer5Digs;
            volleyball.HomePlayer5Digs = this.GuestPlayer5Digs;
            volleyball.GuestPlayer5Kills = this.HomePlayer5Kills;
            volleyball.HomePlayer5Kills = this.GuestPlayer5Kills;

            volleyball.GuestPlayer6 = this.HomePlayer6;
            volleyball.HomePlayer6 = this.GuestPlayer6;
            volleyball.GuestPlayer6Digs = this.HomePlayer6Digs;
            volleyball.HomePlayer6Digs = this.GuestPlayer6Digs;
            volleyball.GuestPlayer6Kills = this.HomePlayer6Kills;
            volleyball.HomePlayer6Kills = this.GuestPlayer6Kills;

            return volleyball;
        }
    }
}
