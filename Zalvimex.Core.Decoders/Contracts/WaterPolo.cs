/*
 * Holds water polo scoreboard state (main and shot clocks, period, timeout clock, scores, timeout
 * counts, team names and two penalty slots per team) and packs it into fixed positions of the
 * scoreboard data buffer. Each multi-digit display is stored as separate digit characters.
 * Read-only properties join these digits with string.Format or the inherited BuildNormalClock
 * before ParseToSbData writes them. SwapTeamInformation returns a copy with the team-specific
 * fields crossed over, while the period and the game-wide clocks stay where they are.
 */
using System;

namespace Zalvimex.Core.Decoders.Contracts
{
    public class WaterPolo : Sport
    {
        /// <summary>
        /// This digit is read only by FullClock, which appends it to the inherited clock string.
        /// </summary>
        public char ClockHundreths { get; set; }
        public char ShotClockTens { get; set; }
        public char ShotClockOnes { get; set; }
        public char TimeoutMinutesOnes { get; set; }
        public char TimeoutSecondsTens { get; set; }
        public char TimeoutSecondsOnes { get; set; }
        public char GuestScoreTens { get; set; }
        public char GuestScoreOnes { get; set; }
        public char HomeScoreTens { get; set; }
        public char HomeScoreOnes { get; set; }

        /// <summary>
        /// Each penalty slot stores a two-digit player number and four clock digits. The slot's two
        /// string properties join these for reading.
        /// </summary>
        public char HomePenaltyPlayer1Tens { get; set; }
        public char HomePenaltyPlayer1Ones { get; set; }
        public char HomePenaltyPlayer1ClockMinutesTens { get; set; }
        public char HomePenaltyPlayer1ClockMinutesOnes { get; set; }
        public char HomePenaltyPlayer1ClockSecondTens { get; set; }
        public char HomePenaltyPlayer1ClockSecondOnes { get; set; }

        public string HomePenaltyPlayer1
        {
            get { return string.Format("{0}{1}", this.HomePenaltyPlayer1Tens, this.HomePenaltyPlayer1Ones); }
        }

        public string HomePenaltyPlayer1Clock
        {
            // Built from the same four digits that ParseToSbData writes one character at a time
            // into positions 41–44.
            get { return this.BuildNormalClock(this.HomePenaltyPlayer1ClockMinutesTens,
                this.HomePenaltyPlayer1ClockMinutesOnes,
                this.HomePenaltyPlayer1ClockSecondTens,
                this.HomePenaltyPlayer1ClockSecondOnes); }
        }

        public char HomePenaltyPlayer2Tens { get; set; }
        public char HomePenaltyPlayer2Ones { get; set; }
        public char HomePenaltyPlayer2ClockMinutesTens { get; set; }
        public char HomePenaltyPlayer2ClockMinutesOnes { get; set; }
        public char HomePenaltyPlayer2ClockSecondTens { get; set; }
        public char HomePenaltyPlayer2ClockSecondOnes { get; set; }

        public string HomePenaltyPlayer2
        {
            get { return string.Format("{0}{1}", this.HomePenaltyPlayer2Tens, this.HomePenaltyPlayer2Ones); }
        }

        public string HomePenaltyPlayer2Clock
        {
            get
            {
                return this.BuildNormalClock(this.HomePenaltyPlayer2ClockMinutesTens,
                    this.HomePenaltyPlayer2ClockMinutesOnes,
                    this.HomePenaltyPlayer2ClockSecondTens,
                    this.HomePenaltyPlayer2ClockSecondOnes);
            }
        }

        public char GuestPenaltyPlayer1Tens { get; set; }
        public char GuestPenaltyPlayer1Ones { get; set; }
        public char GuestPenaltyPlayer1ClockMinutesTens { get; set; }
        public char GuestPenaltyPlayer1ClockMinutesOnes { get; set; }
        public char GuestPenaltyPlayer1ClockSecondTens { get; set; }
        public char GuestPenaltyPlayer1ClockSecondOnes { get; set; }

        public string GuestPenaltyPlayer1
        {
            get { return string.Format("{0}{1}", this.GuestPenaltyPlayer1Tens, this.GuestPenaltyPlayer1Ones); }
        }

        public string GuestPenaltyPlayer1Clock
        {
            get
            {
                return this.BuildNormalClock(this.GuestPenaltyPlayer1ClockMinutesTens,
                    this.GuestPenaltyPlayer1ClockMinutesOnes,
                    this.GuestPenaltyPlayer1ClockSecondTens,
                    this.GuestPenaltyPlayer1ClockSecondOnes);
            }
        }

        public char GuestPenaltyPlayer2Tens { get; set; }
        public char GuestPenaltyPlayer2Ones { get; set; }
        public char GuestPenaltyPlayer2ClockMinutesTens { get; set; }
        public char GuestPenaltyPlayer2ClockMinutesOnes { get; set; }
        public char GuestPenaltyPlayer2ClockSecondTens { get; set; }
        public char GuestPenaltyPlayer2ClockSecondOnes { get; set; }

        public string GuestPenaltyPlayer2
        {
            get { return string.Format("{0}{1}", this.GuestPenaltyPlayer2Tens, this.GuestPenaltyPlayer2Ones); }
        }

        public string GuestPenaltyPlayer2Clock
        {
            get
            {
                return this.BuildNormalClock(this.GuestPenaltyPlayer2ClockMinutesTens,
                    this.GuestPenaltyPlayer2ClockMinutesOnes,
                    this.GuestPenaltyPlayer2ClockSecondTens,
                    this.GuestPenaltyPlayer2ClockSecondOnes);
            }
        }

        public override string FullClock
        {
            get
            {
                // A whitespace hundredths character becomes '0', so the appended digit is never
                // blank: ' ' gives '0', while '7' stays '7'.
                char hundredths = Char.IsWhiteSpace(this.ClockHundreths) ? '0' : this.ClockHundreths;
                // The joined string is written into the eight-position span 2–9, so base.FullClock
                // plus this one character is what has to fill that span.
                return string.Format("{0}{1}", base.FullClock, hundredths);
            }
        }

        /// <summary>
        /// Joins two digit characters, e.g. '2' and '5' give "25", for the span 10–11.
        /// </summary>
        public string ShotClock
        {
            get { return string.Format("{0}{1}", this.ShotClockTens, this.ShotClockOnes); }
        }

        public char Period { get; set; }
        /// <summary>
        /// A space is passed for the minutes-tens digit, so the timeout clock is built from three
        /// stored digits and is written into the four-position span 13–16.
        /// </summary>
        public string Timeout { get { return this.BuildNormalClock(' ', this.TimeoutMinutesOnes, this.TimeoutSecondsTens, this.TimeoutSecondsOnes); } }
        public string GuestScore { get { return string.Format("{0}{1}", this.GuestScoreTens, this.GuestScoreOnes); } }
        public char GuestTimeouts { get; set; }
        public string HomeScore { get { return string.Format("{0}{1}", this.HomeScoreTens, this.HomeScoreOnes); } }
        public char HomeTimeouts { get; set; }

        public override char[] ParseToSbData()
        {
            //  Setup
            this.SetSbData();

            // Positions 2–22 carry the game-wide values followed by both teams' scores and timeout
            // counts. The guest's come before the home's: guest at 17–19, then home at 20–22.
            this.InsertDataFromEndToStart(this.FullClock, 2, 9);
            this.InsertDataFromEndToStart(this.ShotClock, 10, 11);
            this.InsertCharData(this.Period, 12);
            this.InsertDataFromEndToStart(this.Timeout, 13, 16);
            this.InsertDataFromEndToStart(this.GuestScore, 17, 18);
            this.InsertCharData(this.GuestTimeouts, 19);
            this.InsertDataFromEndToStart(this.HomeScore, 20, 21);
            this.InsertCharData(this.HomeTimeouts, 22);
            // Team names go through InsertData with eight positions each: home at 23–30, then
            // guest at 31–38.
            this.InsertData(this.HomeTeamName, 23, 30);
            this.InsertData(this.GuestTeamName, 31, 38);

            // Four six-position penalty blocks follow from 39. Each block holds the player number
            // in two positions, then the four clock digits written one character each. Block k (0
            // to 3) starts at 39 + 6·k, e.g. the guest's second slot starts at 57 and ends at 62.
            this.InsertDataFromEndToStart(this.HomePenaltyPlayer1, 39, 40);
            this.InsertCharData(this.HomePenaltyPlayer1ClockMinutesTens, 41);
            this.InsertCharData(this.HomePenaltyPlayer1ClockMinutesOnes, 42);
            this.InsertCharData(this.HomePenaltyPlayer1ClockSecondTens, 43);
            this.InsertCharData(this.HomePenaltyPlayer1ClockSecondOnes, 44);

            this.InsertDataFromEndToStart(this.HomePenaltyPlayer2, 45, 46);
            this.InsertCharData(this.HomePenaltyPlayer2ClockMinutesTens, 47);
            this.InsertCharData(this.HomePenaltyPlayer2ClockMinutesOnes, 48);
            this.InsertCharData(this.HomePenaltyPlayer2ClockSecondTens, 49);
            this.InsertCharData(this.HomePenaltyPlayer2ClockSecondOnes, 50);

            this.InsertDataFromEndToStart(this.GuestPenaltyPlayer1, 51, 52);
            this.InsertCharData(this.GuestPenaltyPlayer1ClockMinutesTens, 53);
            this.InsertCharData(this.GuestPenaltyPlayer1ClockMinutesOnes, 54);
            this.InsertCharData(this.GuestPenaltyPlayer1ClockSecondTens, 55);
            this.InsertCharData(this.GuestPenaltyPlayer1ClockSecondOnes, 56);

            this.InsertDataFromEndToStart(this.GuestPenaltyPlayer2, 57, 58);
            this.InsertCharData(this.GuestPenaltyPlayer2ClockMinutesTens, 59);
            this.InsertCharData(this.GuestPenaltyPlayer2ClockMinutesOnes, 60);
            this.InsertCharData(this.GuestPenaltyPlayer2ClockSecondTens, 61);
            this.InsertCharData(this.GuestPenaltyPlayer2ClockSecondOnes, 62);

            // The inherited ClockStatus and ClockMode go at 116 and 117, well after the last
            // penalty block ends at 62.
            this.InsertCharData(this.ClockStatus, 116);
            this.InsertCharData(this.ClockMode, 117);

            return this._sbdata;
        }

        /// <summary>
        /// The copy is built with MemberwiseClone. Each pair is then crossed by reading from this,
        /// the original, so no temporaries are needed. Period, the main clock, the shot clock and
        /// the timeout clock keep the copied values.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            //  Create a new Water Polo with swapped teams
            WaterPolo waterPolo = (WaterPolo)this.MemberwiseClone();

            //  Swap Scores
            waterPolo.GuestScoreTens = this.HomeScoreTens;
            // HomeScore and GuestScore follow automatically on the copy, because both are computed
            // from these digits.
            waterPolo.HomeScoreTens = this.GuestScoreTens;
            waterPolo.GuestScoreOnes = this.HomeScoreOnes;
            waterPolo.HomeScoreOnes = this.GuestScoreOnes;

            //  Swap Timeouts
            waterPolo.GuestTimeouts = this.HomeTimeouts;
            // Timeout counts are swapped with the scores, so each count stays with its team's
            // score at 17–19 and 20–22.
            waterPolo.HomeTimeouts = this.GuestTimeouts;

            //  Swap Names
            waterPolo.GuestTeamName = this.HomeTeamName;
            // The team names are swapped so that the names written at 23–30 and 31–38 follow their
            // scores.
            waterPolo.HomeTeamName = this.GuestTeamName;

            //  Swap Penalty Clocks - Player 1
            waterPolo.GuestPenaltyPlayer1Tens = this.HomePenaltyPlayer1Tens;
            // All six fields of a penalty slot move together, so HomePenaltyPlayer1 and
            // HomePenaltyPlayer1Clock on the copy read what the guest's player 1 properties read
            // on the original.
            waterPolo.HomePenaltyPlayer1Tens = this.GuestPenaltyPlayer1Tens;
            waterPolo.GuestPenaltyPlayer1Ones = this.HomePenaltyPlayer1Ones;
            waterPolo.HomePenaltyPlayer1Ones = this.GuestPenaltyPlayer1Ones;
            waterPolo.GuestPenaltyPlayer1ClockMinutesTens = this.HomePenaltyPlayer1ClockMinutesTens;
            waterPolo.HomePenaltyPlayer1ClockMinutesTens = this.GuestPenaltyPlayer1ClockMinutesTens;
            waterPolo.GuestPenaltyPlayer1ClockMinutesOnes = this.HomePenaltyPlayer1ClockMinutesOnes;
            waterPolo.HomePenaltyPlayer1ClockMinutesOnes = this.GuestPenaltyPlayer1ClockMinutesOnes;
            waterPolo.GuestPenaltyPlayer1ClockSecondTens = this.HomePenaltyPlayer1ClockSecondTens;
            waterPolo.HomePenaltyPlayer1ClockSecondTens = this.GuestPenaltyPlayer1ClockSecondTens;
            waterPolo.GuestPenaltyPlayer1ClockSecondOnes = this.HomePenaltyPlayer1ClockSecondOnes;
            waterPolo.HomePenaltyPlayer1ClockSecondOnes = this.GuestPenaltyPlayer1ClockSecondOnes;

            //  Swap Penalty Clocks - Player 2
            waterPolo.GuestPenaltyPlayer2Tens = this.HomePenaltyPlayer2Tens;
            // The second slot is crossed the same way, so the slot order within each team is kept:
            // home slot 2 on the copy becomes guest slot 2 of the original.
            waterPolo.HomePenaltyPlayer2Tens = this.GuestPenaltyPlayer2Tens;
            waterPolo.GuestPenaltyPlayer2Ones = this.HomePenaltyPlayer2Ones;
            waterPolo.HomePenaltyPlayer2Ones = this.GuestPenaltyPlayer2Ones;
            waterPolo.GuestPenaltyPlayer2ClockMinutesTens = this.HomePenaltyPlayer2ClockMinutesTens;
            waterPolo.HomePenaltyPlayer2ClockMinutesTens = this.GuestPenaltyPlayer2ClockMinutesTens;
            waterPolo.GuestPenaltyPlayer2ClockMinutesOnes = this.HomePenaltyPlayer2ClockMinutesOnes;
            waterPolo.HomePenaltyPlayer2ClockMinutesOnes = this.GuestPenaltyPlayer2ClockMinutesOnes;
            waterPolo.GuestPenaltyPlayer2ClockSecondTens = this.HomePenaltyPlayer2ClockSecondTens;
            waterPolo.HomePenaltyPlayer2ClockSecondTens = this.GuestPenaltyPlayer2ClockSecondTens;
            waterPolo.GuestPenaltyPlayer2ClockSecondOnes = this.HomePenaltyPlayer2ClockSecondOnes;
            waterPolo.HomePenaltyPlayer2ClockSecondOnes = this.GuestPenaltyPlayer2ClockSecondOnes;

            return waterPolo;
        }
    }
}
