/*
 * Holds a football scoreboard state, mostly as single digit characters that read-only properties
 * join into two-character strings, and writes it into the scoreboard character array.
 * ParseToSbData calls SetClock, then lays out the main scorebug and a second block of yard,
 * first-down and per-quarter totals. SwapTeamInformation returns a copy with home and visitor data
 * exchanged. WeightedCoverage scores from 0.0 to 1.0 how much of the main display is filled in.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class Football : Sport
    {
        /// <summary>
        /// Each tens/ones pair defaults to '\0' until set, and the joined properties below keep
        /// that character rather than dropping it.
        /// </summary>
        public char PlayClockTens { get; set; }
        public char PlayClockOnes { get; set; }
        public char HomeScoreTens { get; set; }
        public char HomeScoreOnes { get; set; }
        public char GuestScoreTens { get; set; }
        public char GuestScoreOnes { get; set; }
        public char ToGoTens { get; set; }
        public char ToGoOnes { get; set; }
        public char BallOnTens { get; set; }
        public char BallOnOnes { get; set; }
        /// <summary>
        /// Example: PlayClockTens '2' and PlayClockOnes '5' give "25"; with only the tens set the
        /// result is '2' followed by '\0'.
        /// </summary>
        public string PlayClock
        {
            get
            {
                return $"{PlayClockTens}{PlayClockOnes}";
            }
        }
        public string HomeScore
        {
            get
            {
                return $"{HomeScoreTens}{HomeScoreOnes}";
            }
        }
        public string GuestScore
        {
            get
            {
                return $"{GuestScoreTens}{GuestScoreOnes}";
            }
        }
        public string ToGo
        {
            get
            {
                return $"{ToGoTens}{ToGoOnes}";
            }
        }
        public string BallOn
        {
            get
            {
                return $"{BallOnTens}{BallOnOnes}";
            }
        }
        public char Flag { get; set; }
        public char Horn { get; set; }
        public char HomePossession { get; set; }
        public char GuestPossession { get; set; }
        public char HomeTimeouts { get; set; }
        public char GuestTimeouts { get; set; }
        public char Down { get; set; }
        public char Quarter { get; set; }
        public string HomeYardsRushing { get; set; }
        public string HomeYardsPassing { get; set; }
        public string HomeTotalYards { get; set; }
        public string VisitorYardsRushing { get; set; }
        public string VisitorYardsPassing { get; set; }
        public string VisitorTotalYards { get; set; }
        public string HomeTotalFirstDowns { get; set; }
        public string VisitorTotalFirstDowns { get; set; }
        public string HomeScoreQuarter1 { get; set; }
        public string HomeScoreQuarter2 { get; set; }
        public string HomeScoreQuarter3 { get; set; }
        public string HomeScoreQuarter4 { get; set; }
        public string VisitorScoreQuarter1 { get; set; }
        public string VisitorScoreQuarter2 { get; set; }
        public string VisitorScoreQuarter3 { get; set; }
        public string VisitorScoreQuarter4 { get; set; }

        /// <summary>
        /// Recomputed from the current fields on every read; nothing is cached.
        /// </summary>
        public override double WeightedCoverage
        {
            get
            {
                return GetWeightedCoverage();
            }
        }

        /// <summary>
        /// Hands the joined two-character play clock to the base class's GetRunningPlayClock, which
        /// returns the int result.
        /// </summary>
        protected override int GetPlayClock()
        {
            return this.GetRunningPlayClock(this.PlayClock);
        }

        /// <summary>
        /// Numeric fields go through InsertDataFromEndToStart, while the two team names go through
        /// InsertData, each into eight positions (26–33 and 34–41). Together the inserts fill
        /// positions 8 to 85 of the returned _sbdata without gaps.
        /// </summary>
        public override char[] ParseToSbData()
        {
            // SetSbData runs first and SetClock second, both before any insert, on each call.
            this.SetSbData();
            this.SetClock();
            // Right Scorebug
            // PlayClock
            this.InsertDataFromEndToStart(this.PlayClock, 8, 9);
            // Flag
            this.InsertCharData(this.Flag, 10);
            // Home Score
            this.InsertDataFromEndToStart(this.HomeScore, 11, 12);
            // Horn
            this.InsertCharData(this.Horn, 13);
            // Visitor Score
            this.InsertDataFromEndToStart(this.GuestScore, 14, 15);
            // HomePossession
            this.InsertCharData(this.HomePossession, 16);
            // GuestPossession
            this.InsertCharData(this.GuestPossession, 17);
            // HomeTimeouts
            this.InsertCharData(this.HomeTimeouts, 18);
            // GuestTimeouts
            this.InsertCharData(this.GuestTimeouts, 19);
            // Down
            this.InsertCharData(this.Down, 20);
            // ToGo
            this.InsertDataFromEndToStart(this.ToGo, 21, 22);
            // BallOn
            this.InsertDataFromEndToStart(this.BallOn, 23, 24);
            // Quarter
            this.InsertCharData(this.Quarter, 25);
            // Home team
            this.InsertData(this.HomeTeamName, 26, 33);
            // Visitor team
            this.InsertData(this.GuestTeamName, 34, 41);
            // Second Scorebug
            // Home Yards Rushing
            this.InsertDataFromEndToStart(this.HomeYardsRushing, 42, 45);
            // Home Yards Passing
            this.InsertDataFromEndToStart(this.HomeYardsPassing, 46, 49);
            // Home Total Yards
            this.InsertDataFromEndToStart(this.HomeTotalYards, 50, 53);
            // Visitor Yards Rushing
            this.InsertDataFromEndToStart(this.VisitorYardsRushing, 54, 57);
            // Visitor Yards Passing
            this.InsertDataFromEndToStart(this.VisitorYardsPassing, 58, 61);
            // Visitor Total Yards
            this.InsertDataFromEndToStart(this.VisitorTotalYards, 62, 65);
            // Total First Downs Home
            this.InsertDataFromEndToStart(this.HomeTotalFirstDowns, 66, 67);
            // Total First Downs Visitor
            this.InsertDataFromEndToStart(this.VisitorTotalFirstDowns, 68, 69);
            // Score By Quarter Home
            this.InsertDataFromEndToStart(this.HomeScoreQuarter1, 70, 71);
            // Each quarter takes two positions in order, so home quarter n starts at 70 + 2(n −
            // 1). For example, quarter 3 lands at 74–75. The visitor quarters repeat the pattern
            // from 78.
            this.InsertDataFromEndToStart(this.HomeScoreQuarter2, 72, 73);
            this.InsertDataFromEndToStart(this.HomeScoreQuarter3, 74, 75);
            this.InsertDataFromEndToStart(this.HomeScoreQuarter4, 76, 77);
            // Score By Quarter Visitor
            this.InsertDataFromEndToStart(this.VisitorScoreQuarter1, 78, 79);
            this.InsertDataFromEndToStart(this.VisitorScoreQuarter2, 80, 81);
            this.InsertDataFromEndToStart(this.VisitorScoreQuarter3, 82, 83);
            this.InsertDataFromEndToStart(this.VisitorScoreQuarter4, 84, 85);

            return this._sbdata;
        }

        /// <summary>
        /// Builds a MemberwiseClone and exchanges score digits, possession, timeouts, team names,
        /// yards, first downs and quarter scores. PlayClock, Flag, Horn, Down, ToGo, BallOn,
        /// Quarter and the clock stay as cloned, and the original instance keeps its values.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            Football sport = (Football)this.MemberwiseClone();
            // Score
            sport.HomeScoreTens = this.GuestScoreTens;
            sport.GuestScoreTens = this.HomeScoreTens;
            sport.GuestScoreOnes = this.HomeScoreOnes;
            sport.HomeScoreOnes = this.GuestScoreOnes;
            // Possession
            if(HomePossession == '<')
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }
            else if (GuestPossession == '>')
            {
                sport.GuestPossession = ' ';
                sport.HomePossession = '<';
            }
            // Timeouts
            sport.GuestTimeouts = this.HomeTimeouts;
            sport.HomeTimeouts = this.GuestTimeouts;
            // Teams
            sport.GuestTeamName = this.HomeTeamName;
            sport.HomeTeamName = this.GuestTeamName;
            // Yards 
            // Passing
            sport.VisitorYardsPassing = this.HomeYardsPassing;
            sport.HomeYardsPassing = this.VisitorYardsPassing;

            // Rushing
            sport.VisitorYardsRushing = this.HomeYardsRushing;
            sport.HomeYardsRushing = this.VisitorYardsRushing;
            // TotalYards
            sport.VisitorTotalYards = this.HomeTotalYards;
            sport.HomeTotalYards = this.VisitorTotalYards;
            // First downs
            sport.VisitorTotalFirstDowns = this.HomeTotalFirstDowns;
            sport.HomeTotalFirstDowns = this.VisitorTotalFirstDowns;
            // Score by quarter
            sport.VisitorScoreQuarter1 = this.HomeScoreQuarter1;
            sport.HomeScoreQuarter1 = this.VisitorScoreQuarter1;
            sport.VisitorScoreQuarter2 = this.HomeScoreQuarter2;
            sport.HomeScoreQuarter2 = this.VisitorScoreQuarter2;
            sport.VisitorScoreQuarter3 = this.HomeScoreQuarter3;
            sport.HomeScoreQuarter3 = this.VisitorScoreQuarter3;
            sport.VisitorScoreQuarter4 = this.HomeScoreQuarter4;
            sport.HomeScoreQuarter4 = this.VisitorScoreQuarter4;

            return sport;
        }

        /// <summary>
        /// Adds fixed weights for filled-in fields and divides by 100. The clock and each score
        /// count 20, and eight smaller items count 5, so a full display gives 100 / 100.0 = 1.0.
        /// Example: clock and both scores set, with every other character a space and both team
        /// names empty, gives 60 / 100.0 = 0.6.
        /// </summary>
        private double GetWeightedCoverage()
        {
            int totalWeight = 0;

            // The joined clock characters always make a five-character string, so the 20 is added
            // only when not every one of them is blank or unset.
            if (!string.IsNullOrWhiteSpace($"{this.ClockMinutesTens}{this.ClockMinutesOnes}{this.ClockSecondTens}{this.ClockSecondOnes}{this.ClockTenthsSecond}".Trim('\0')))
            {
                totalWeight += 20;
            }

            // HomeScore, GuestScore, ToGo and BallOn are always two characters, so these checks
            // ignore blank or unset digits before adding their weight.
            if (!string.IsNullOrWhiteSpace(this.HomeScore.Trim('\0')))
            {
                totalWeight += 20;
            }

            if (!string.IsNullOrWhiteSpace(this.GuestScore.Trim('\0')))
            {
                totalWeight += 20;
            }
            // Either side's possession marker earns the single 5; both set together still count
            // once.
            if (this.HomePossession != ' ' || this.GuestPossession != ' ')
            {
                totalWeight += 5;
            }

            if (this.Down != ' ')
            {
                totalWeight += 5;
            }

            if (!string.IsNullOrWhiteSpace(this.ToGo.Trim('\0')))
            {
                totalWeight += 5;
            }

            if (!string.IsNullOrWhiteSpace(this.BallOn.Trim('\0')))
            {
                totalWeight += 5;
            }

            if (this.Flag != ' ')
            {
                totalWeight += 5;
            }

            if (this.Quarter != ' ')
            {
                totalWeight += 5;
            }

            // Team names are tested only for null or empty, so a name made of spaces still adds
            // its 5.
            if (!string.IsNullOrEmpty(this.HomeTeamName))
            {
                totalWeight += 5;
            }

            if (!string.IsNullOrEmpty(this.GuestTeamName))
            {
                totalWeight += 5;
            }

            // Dividing by 100.0 rather than 100 keeps the fraction; integer division would turn 60
            // into 0.
            return totalWeight / 100.0;
        }
    }
}
