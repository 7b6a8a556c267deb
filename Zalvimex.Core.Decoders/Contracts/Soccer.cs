/*
 * Holds a soccer scoreboard state as digit chars and short strings, and lays them into fixed slots
 * of a character buffer. ParseToSbData calls SetSbData and SetClock, then writes each field. When
 * a corner-kick string has two or more characters, it also writes an extra digit at 47 or 48.
 * SwapTeamInformation returns a mirrored copy. WeightedCoverage scores how many key fields hold a
 * value, from clock, scores, timeouts, period and team names.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class Soccer : Sport
    {
        public char HomeScoreTens { get; set; }
        public char HomeScoreOnes { get; set; }

        public char GuestScoreTens { get; set; }
        public char GuestScoreOnes { get; set; }

        public char HomeShotTens { get; set; }
        public char HomeShotOnes { get; set; }
        public char GuestShotTens { get; set; }
        public char GuestShotOnes { get; set; }

        public string HomeScore
        {
            get
            {
                return $"{ HomeScoreTens }{ HomeScoreOnes }";
            }
        }
        public char HomePossession { get; set; }
        public string GuestScore
        {
            get
            {
                return $"{ GuestScoreTens }{ GuestScoreOnes }";
            }
        }
        public char GuestPossession { get; set; }
        public string HomeShots
        {
            get
            {
                return $"{ HomeShotTens }{ HomeShotOnes }";
            }
        }
        public string HomeCornerKicks { get; set; }
        
        public string GuestShots
        {
            get
            {
                return $"{ GuestShotTens }{ GuestShotOnes }";
            }
        }
        public string GuestCornerKicks { get; set; }

        public string HomeSaves { get; set; }
        public string GuestSaves { get; set; }

        public char HomeTimeouts { get; set; }
        public char GuestTimeouts { get; set; }

        public char Period { get; set; }
        public string HomePenalties { get; set; }
        public string GuestPenalties { get; set; }
        public char Horn { get; set; }

        /// <summary>
        /// Replaces the inherited value with the weighted sum from GetWeightedCoverage, computed
        /// again on every read.
        /// </summary>
        public override double WeightedCoverage
        {
            get
            {
                return this.GetWeightedCoverage();
            }
        }

        public override char[] ParseToSbData()
        {
            this.SetSbData();
            // Field writes start at index 11, after SetSbData and SetClock have run.
            this.SetClock();

            this.InsertDataFromEndToStart(HomeScore, 11, 12);
            this.InsertCharData(HomePossession, 13);
            this.InsertDataFromEndToStart(GuestScore, 14, 15);
            this.InsertCharData(GuestPossession, 16);

            this.InsertDataFromEndToStart(HomeShots, 17, 18);
            // Corner kicks get a single slot here (19 for home, 22 for guest). The character
            // before the last one is placed at 47 or 48 at the end of the method.
            this.InsertDataFromEndToStart(HomeCornerKicks, 19, 19);

            this.InsertDataFromEndToStart(GuestShots, 20, 21);
            this.InsertDataFromEndToStart(GuestCornerKicks, 22, 22);

            this.InsertDataFromEndToStart(HomeSaves, 23, 24);
            this.InsertDataFromEndToStart(GuestSaves, 25, 26);

            this.InsertCharData(HomeTimeouts, 27);
            this.InsertCharData(GuestTimeouts, 28);

            this.InsertCharData(Period, 29);
            this.InsertCharData(Horn, 30);

            this.InsertData(HomeTeamName, 31, 38);
            this.InsertData(GuestTeamName, 39, 46);

            this.InsertDataFromEndToStart(HomePenalties, 49, 50);
            this.InsertDataFromEndToStart(GuestPenalties, 51, 52);

            // The null-conditional Length gives null for a null string, and the comparison is then
            // false, so null or one-character values skip this write. For example, "12" puts '1'
            // at index 47.
            if (HomeCornerKicks?.Length >= 2)
            {
                this.InsertCharData(HomeCornerKicks[HomeCornerKicks.Length - 2], 47);
            }

            if (GuestCornerKicks?.Length >= 2)
            {
                this.InsertCharData(GuestCornerKicks[GuestCornerKicks.Length - 2], 48);
            }

            return this._sbdata;
        }

        /// <summary>
        /// Copies the state with home and guest values exchanged; Period and Horn stay as they are.
        /// Possession arrows are mirrored the same way as in the hockey and lacrosse class: a home
        /// '&lt;' becomes a guest '&gt;', and otherwise a guest '&gt;' becomes a home '&lt;'.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            var sport = (Soccer) this.MemberwiseClone();

            sport.GuestScoreTens = this.HomeScoreTens;
            sport.HomeScoreTens = this.GuestScoreTens;

            sport.GuestScoreOnes = this.HomeScoreOnes;
            sport.HomeScoreOnes = this.GuestScoreOnes;

            sport.GuestTimeouts = this.HomeTimeouts;
            sport.HomeTimeouts = this.GuestTimeouts;

            sport.GuestTeamName = this.HomeTeamName;
            sport.HomeTeamName = this.GuestTeamName;


            if (this.HomePossession == '<')
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }
            else if (this.GuestPossession == '>')
            {
                sport.GuestPossession = ' ';
                sport.HomePossession = '<';
            }

            sport.GuestShotTens = this.HomeShotTens;
            sport.HomeShotTens = this.GuestShotTens;

            sport.GuestShotOnes = this.HomeShotOnes;
            sport.HomeShotOnes = this.GuestShotOnes;

            sport.GuestCornerKicks = this.HomeCornerKicks;
            sport.HomeCornerKicks = this.GuestCornerKicks;

            sport.GuestSaves = this.HomeSaves;
            sport.HomeSaves = this.GuestSaves;

            sport.GuestPenalties = this.HomePenalties;
            sport.HomePenalties = this.GuestPenalties;

            return sport;
        }

        /// <summary>
        /// Adds fixed weights for filled fields and divides by 100.0 to return a fraction. The
        /// weights are 25 for the clock, 20 for each score, 10 for each timeout char, 7 for the
        /// period and 5 for each team name. For example, a set clock and both scores with
        /// everything else empty give 65, which returns 0.65.
        /// </summary>
        private double GetWeightedCoverage()
        {
            var weightCoverage = 0;

            // The five clock chars are joined and trimmed of '\0' and spaces, so a clock made only
            // of blanks or defaults adds nothing.
            if (!string.IsNullOrEmpty($"{ ClockMinutesTens }{ ClockMinutesOnes }{ ClockSecondTens }{ ClockSecondOnes }{ ClockTenthsSecond }".Trim('\0', ' ')))
            {
                weightCoverage += 25;
            }
            if (!string.IsNullOrEmpty(HomeScore.Trim('\0', ' ')))
            {
                weightCoverage += 20;
            }
            if(!string.IsNullOrEmpty(GuestScore.Trim('\0', ' ')))
            {
                weightCoverage += 20;
            }
            if(HomeTimeouts != ' ')
            {
                weightCoverage += 10;
            }
            if (GuestTimeouts != ' ')
            {
                weightCoverage += 10;
            }
            if(Period != ' ')
            {
                weightCoverage += 7;
            }
            // Team names count only when not null and not empty; a name made of spaces still
            // counts.
            if (!string.IsNullOrEmpty(HomeTeamName))
            {
                weightCoverage += 5;
            }
            if (!string.IsNullOrEmpty(GuestTeamName))
            {
                weightCoverage += 5;
            }

            // Dividing by 100.0 rather than 100 keeps the fraction; integer division would give 0
            // for any sum below 100.
            return weightCoverage / 100.0;
        }
    }
}
