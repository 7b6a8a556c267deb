using System;

namespace Zalvimex.Core.Decoders.Contracts
{
    /// <summary>
    /// Sets the field of basketball.
    /// </summary>
    public sealed class Basketball : Sport
    {

        private char _period;

        #region Clock

        /// <summary>
        /// Gets or sets the game clock's hours digit.
        /// </summary>
        public char ClockHours { get; set; }

        /// <summary>
        /// Gets or sets the shot clock second ten's place.
        /// </summary>
        /// <value>
        /// The shot clock second tens.
        /// </value>
        public char ShotClockSecondTens { get; set; }

        /// <summary>
        /// Gets or sets the shot clock second one's place.
        /// </summary>
        /// <value>
        /// The shot clock second ones.
        /// </value>
        public char ShotClockSecondOnes { get; set; }

        /// <summary>
        /// Gets or sets the shot clock tenths second.
        /// </summary>
        /// <value>
        /// The shot clock tenths second.
        /// </value>
        public char ShotClockTenthsSecond { get; set; }

        #endregion

        #region VariableScore

        /// <summary>
        /// Gets or sets the home team total score hundreds place.
        /// </summary>
        /// <value>
        /// The home score hundreds.
        /// </value>
        public char HomeScoreHundreds { get; set; }
        
        /// <summary>
        /// Gets or sets the home team total score tens place.
        /// </summary>
        /// <value>
        /// The home score tens.
        /// </value>
        public char HomeScoreTens { get; set; }

        /// <summary>
        /// Gets or sets the home team total score ones place.
        /// </summary>
        /// <value>
        /// The home score ones.
        /// </value>
        public char HomeScoreOnes { get; set; }

        /// <summary>
        /// Gets or sets the guest team total score hundreds place.
        /// </summary>
        /// <value>
        /// The guest score hundreds.
        /// </value>
        public char GuestScoreHundreds { get; set; }
        
        /// <summary>
        /// Gets or sets the guest team total score tens place.
        /// </summary>
        /// <value>
        /// The guest score tens.
        /// </value>
        public char GuestScoreTens { get; set; }

        /// <summary>
        /// Gets or sets the guest team total score ones place.
        /// </summary>
        /// <value>
        /// The guest score ones.
        /// </value>
        public char GuestScoreOnes { get; set; }
        
        /// <summary>
        /// Gets or sets the home team total fouls tens place.
        /// </summary>
        /// <value>
        /// The home foul tens.
        /// </value>
        public char HomeFoulTens { get; set; }

        /// <summary>
        /// Gets or sets the home team total fouls ones place.
        /// </summary>
        /// <value>
        /// The home foul ones.
        /// </value>
        public char HomeFoulOnes { get; set; }

        /// <summary>
        /// Gets or sets the guest team total fouls tens place.
        /// </summary>
        /// <value>
        /// The guest foul tens.
        /// </value>
        public char GuestFoulTens { get; set; }

        /// <summary>
        /// Gets or sets the guest team total fouls ones place.
        /// </summary>
        /// <value>
        /// The guest foul ones.
        /// </value>
        public char GuestFoulOnes { get; set; }

        /// <summary>
        /// Gets or sets the foul player tens place.
        /// </summary>
        /// <value>
        /// The foul player tens.
        /// </value>
        public char FoulPlayerTens { get; set; }

        /// <summary>
        /// Gets or sets the foul player ones place.
        /// </summary>
        /// <value>
        /// The foul player ones.
        /// </value>
        public char FoulPlayerOnes { get; set; }

        /// <summary>
        /// Gets or sets the timeout clock minutes.
        /// </summary>
        /// <value>
        /// The timeout clock minutes ones.
        /// </value>
        public char TimeoutClockMinutesOnes { get; set; }

        /// <summary>
        /// Gets or sets the timeout clock second ten's place.
        /// </summary>
        /// <value>
        /// The timeout clock second tens.
        /// </value>
        public char TimeoutClockSecondTens { get; set; }

        /// <summary>
        /// Gets or sets the timeout clock second one's place.
        /// </summary>
        /// <value>
        /// The timeout clock second ones.
        /// </value>
        public char TimeoutClockSecondOnes { get; set; }

        /// <summary>
        /// Gets the timeout clock.
        /// </summary>
        /// <value>
        /// The timeout clock.
        /// </value>
        public string TimeoutClock
        {
            get
            {
                // The colon is shown only when a minutes digit is present, so a blank minute gives
                // " " + " " + seconds, e.g. " :45" never appears but "  45" does.
                var separator = TimeoutClockMinutesOnes != ' ' ? ':' : ' ';
                return string.Format("{0}{1}{2}{3}",
                    TimeoutClockMinutesOnes, separator, TimeoutClockSecondTens, TimeoutClockSecondOnes);
            }
        }

        /// <summary>
        /// Gets the shot clock.
        /// </summary>
        /// <value>
        /// The shot clock.
        /// </value>
        public string ShotClock
        {
            get
            {
                return GetShotClock();
            }
        }

        /// <summary>
        /// Gets the shot clock.
        /// </summary>
        /// <returns>
        /// String value for shot clock.
        /// </returns>
        private string GetShotClock()
        {
            // A blank tenths digit means the shot clock is shown in whole seconds.
            var isTenthsSec = ShotClockTenthsSecond != ' ';
            // A leading blank or zero tens digit is dropped, e.g. '0','7','3' gives "7.3" and
            // '0','7',' ' gives "7".
            if (ShotClockSecondTens == ' ' || ShotClockSecondTens == '0')
            {
                return !isTenthsSec 
                    ? $"{ShotClockSecondOnes}" 
                    : string.Format("{0}.{1}", ShotClockSecondOnes, ShotClockTenthsSecond);
            }
            return !isTenthsSec
                ? $"{ShotClockSecondTens}{ShotClockSecondOnes}"
                : $"{ShotClockSecondTens}{ShotClockSecondOnes}.{ShotClockTenthsSecond}";
        }

        /// <summary>
        /// Gets the home team total score.
        /// </summary>
        /// <value>
        /// The home score.
        /// </value>
        public string HomeScore
        {
            get
            {
                // The result is always three characters, so it is never empty, even when all
                // digits are blank.
                return $"{HomeScoreHundreds}{HomeScoreTens}{HomeScoreOnes}";
            }
        }

        /// <summary>
        /// Gets the guest score.
        /// </summary>
        /// <value>
        /// The guest score.
        /// </value>
        public string GuestScore
        {
            get
            {
                return $"{GuestScoreHundreds}{GuestScoreTens}{GuestScoreOnes}";
            }
        }

        /// <summary>
        /// Gets the home team total fouls scored.
        /// </summary>
        /// <value>
        /// The home fouls.
        /// </value>
        public string HomeFouls
        {
            get
            {
                return $"{HomeFoulTens}{HomeFoulOnes}";
            }
        }

        /// <summary>
        /// Gets the guest team total fouls scored.
        /// </summary>
        /// <value>
        /// The guest fouls.
        /// </value>
        public string GuestFouls
        {
            get
            {
                return $"{GuestFoulTens}{GuestFoulOnes}";
            }
        }

        /// <summary>
        /// Gets the foul player.
        /// </summary>
        /// <value>
        /// The foul player.
        /// </value>
        public string FoulPlayer
        {
            get
            {
                return $"{FoulPlayerTens}{FoulPlayerOnes}";
            }
        }

        #endregion

        #region Color

        /// <summary>
        /// Gets or sets the home team double bonus indicator.
        /// </summary>
        /// <value>
        /// The home double bonus indicator.
        /// </value>
        public char HomeDoubleBonus { get; set; }

        /// <summary>
        /// Gets or sets the guest team double bonus indicator.
        /// </summary>
        /// <value>
        /// The guest double bonus indicator.
        /// </value>
        public char GuestDoubleBonus { get; set; }

        /// <summary>
        /// Gets or sets the home team possession indicator.
        /// </summary>
        /// <value>
        /// The home possession indicator.
        /// </value>
        public char HomePossession { get; set; }

        /// <summary>
        /// Gets or sets the guest team possession indicator.
        /// </summary>
        /// <value>
        /// The guest possession indicator.
        /// </value>
        public char GuestPossession { get; set; }

        /// <summary>
        /// Gets or sets the home timeouts.
        /// </summary>
        /// <value>
        /// The home timeouts.
        /// </value>
        public char HomeTimeouts { get; set; }

        /// <summary>
        /// Gets or sets the guest timeouts.
        /// </summary>
        /// <value>
        /// The guest timeouts.
        /// </value>
        public char GuestTimeouts { get; set; }

        /// <summary>
        /// Gets or sets the home team bonus indicator.
        /// </summary>
        /// <value>
        /// The home bonus indicator.
        /// </value>
        public char HomeBonus { get; set; }

        /// <summary>
        /// Gets or sets the guest team bonus indicator.
        /// </summary>
        /// <value>
        /// The guest bonus indicator.
        /// </value>
        public char GuestBonus { get; set; }

        /// <summary>
        /// Gets or sets the foul player number of fouls.
        /// </summary>
        /// <value>
        /// The foul player number of fouls.
        /// </value>
        public char FoulPlayerNumberOfFouls { get; set; }

        /// <summary>
        /// Gets or sets the period.
        /// </summary>
        /// <value>
        /// The period.
        /// </value>
        public char Period
        {
            get
            {
                return _period;
            }
            set
            {
                // Any period character above '4' is stored as 'E', e.g. '5' becomes 'E'; the
                // comparison is by character code, so letters also become 'E'.
                _period = value > '4' ? 'E' : value;
            }
        }

        /// <summary>
        /// Gets or sets the horn.
        /// </summary>
        /// <value>
        /// The horn.
        /// </value>
        public char Horn { get; set; }

        /// <summary>
        /// Gets or sets the first home player and number.
        /// </summary>
        /// <value>
        /// The home player1.
        /// </value>
        public string HomePlayer1 { get; set; }

        /// <summary>
		/// Gets or sets the first home player's fouls.
		/// </summary>
		/// <value>
		/// The home player1 fouls.
		/// </value>
		public char HomePlayer1FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the first home player's points.
		/// </summary>
		/// <value>
		/// The home player1 points.
		/// </value>
		public string HomePlayer1Points { get; set; }

		/// <summary>
		/// Gets or sets the second home player and number.
		/// </summary>
		/// <value>
		/// The home player2.
		/// </value>
		public string HomePlayer2 { get; set; }

		/// <summary>
		/// Gets or sets the second home player fouls.
		/// </summary>
		/// <value>
		/// The home player2 fouls.
		/// </value>
		public char HomePlayer2FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the second home player points.
		/// </summary>
		/// <value>
		/// The home player2 points.
		/// </value>
		public string HomePlayer2Points { get; set; }

		/// <summary>
		/// Gets or sets the home team full timeouts.
		/// </summary>
		/// <value>
		/// The home full timeouts.
		/// </value>
		public char HomeFullTimeouts { get; set; }

		/// <summary>
		/// Gets or sets the home team partial timeouts.
		/// </summary>
		/// <value>
		/// The home partial timeouts.
		/// </value>
		public char HomePartialTimeouts { get; set; }

		/// <summary>
		/// Gets or sets the guest team full timeouts.
		/// </summary>
		/// <value>
		/// The guest full timeouts.
		/// </value>
		public char GuestFullTimeouts { get; set; }

		/// <summary>
		/// Gets or sets the guest team partial timeouts.
		/// </summary>
		/// <value>
		/// The guest partial timeouts.
		/// </value>
		public char GuestPartialTimeouts { get; set; }

		/// <summary>
		/// Gets or sets the third home team player and number.
		/// </summary>
		/// <value>
		/// The home player3.
		/// </value>
		public string HomePlayer3 { get; set; }

		/// <summary>
		/// Gets or sets the third home player's fouls.
		/// </summary>
		/// <value>
		/// The home player3 fouls.
		/// </value>
		public char HomePlayer3FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the third home player's points.
		/// </summary>
		/// <value>
		/// The home player3 points.
		/// </value>
		public string HomePlayer3Points { get; set; }

		/// <summary>
		/// Gets or sets the fourth home player and number.
		/// </summary>
		/// <value>
		/// The home player4.
		/// </value>
		public string HomePlayer4 { get; set; }

		/// <summary>
		/// Gets or sets the fourth home player fouls.
		/// </summary>
		/// <value>
		/// The home player4 fouls.
		/// </value>
		public char HomePlayer4FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the fourth home player points.
		/// </summary>
		/// <value>
		/// The home player4 points.
		/// </value>
		public string HomePlayer4Points { get; set; }

        /// <summary>
        /// Gets or sets the fifth home player and number.
        /// </summary>
        /// <value>
        /// The home player5.
        /// </value>
		public string HomePlayer5 { get; set; }

		/// <summary>
		/// Gets or sets the fifth home player fouls.
		/// </summary>
		/// <value>
		/// The home player5 fouls.
		/// </value>
		public char HomePlayer5FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the fifth home player points.
		/// </summary>
		/// <value>
		/// The home player5 points.
		/// </value>
		public string HomePlayer5Points { get; set; }

		/// <summary>
		/// Gets or sets the home bottom center.
		/// </summary>
		/// <value>
		/// The home bottom center.
		/// </value>
		public char HomeBottomCenter { get; set; }

		/// <summary>
		/// Gets or sets the first guest player and number.
		/// </summary>
		/// <value>
		/// The guest player1.
		/// </value>
		public string GuestPlayer1 { get; set; }

		/// <summary>
		/// Gets or sets the guest player1 fouls.
		/// </summary>
		/// <value>
		/// The guest player1fouls.
		/// </value>
		public char GuestPlayer1FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the guest player1 points.
		/// </summary>
		/// <value>
		/// The guest player1 points.
		/// </value>
		public string GuestPlayer1Points { get; set; }

		/// <summary>
		/// Gets or sets second guest team player and number.
		/// </summary>
		/// <value>
		/// The guest player2.
		/// </value>
		public string GuestPlayer2 { get; set; }

		/// <summary>
		/// Gets or sets the guest player2 fouls.
		/// </summary>
		/// <value>
		/// The guest player2 fouls.
		/// </value>
		public char GuestPlayer2FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the guest player2 points.
		/// </summary>
		/// <value>
		/// The guest player2 points.
		/// </value>
		public string GuestPlayer2Points { get; set; }

		/// <summary>
		/// Gets or sets the guest player3 and number.
		/// </summary>
		/// <value>
		/// The guest player3.
		/// </value>
		public string GuestPlayer3 { get; set; }

		/// <summary>
		/// Gets or sets the guest player3 fouls.
		/// </summary>
		/// <value>
		/// The guest player3 fouls.
		/// </value>
		public char GuestPlayer3FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the guest player3 points.
		/// </summary>
		/// <value>
		/// The guest player3 points.
		/// </value>
		public string GuestPlayer3Points { get; set; }

		/// <summary>
		/// Gets or sets the guest player4 and number.
		/// </summary>
		/// <value>
		/// The guest player4.
		/// </value>
		public string GuestPlayer4 { get; set; }

		/// <summary>
		/// Gets or sets the guest player4 fouls.
		/// </summary>
		/// <value>
		/// The guest player4 fouls.
		/// </value>
		public char GuestPlayer4FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the guest player4 points.
		/// </summary>
		/// <value>
		/// The guest player4 points.
		/// </value>
		public string GuestPlayer4Points { get; set; }

		/// <summary>
		/// Gets or sets the guest player5 and number.
		/// </summary>
		/// <value>
		/// The guest player5.
		/// </value>
		public string GuestPlayer5 { get; set; }

		/// <summary>
		/// Gets or sets the guest player5 fouls.
		/// </summary>
		/// <value>
		/// The guest player5 fouls.
		/// </value>
		public char GuestPlayer5FoulNumber { get; set; }

		/// <summary>
		/// Gets or sets the guest player points.
		/// </summary>
		/// <value>
		/// The guest player5 points.
		/// </value>
		public string GuestPlayer5Points { get; set; }

		#endregion

		/// <summary>
		/// Gets the play clock.
		/// </summary>
		/// <returns>
		/// Play clock integer value
		/// </returns>
		protected override int GetPlayClock()
        {
            // Only the two whole-second digits of the shot clock are passed on; tenths are
            // ignored.
            return GetRunningPlayClock($"{ShotClockSecondTens}{ShotClockSecondOnes}");
        }

        /// <summary>
        /// Gets the weighted coverage.
        /// </summary>
        /// <value>
        /// The weighted coverage.
        /// </value>
        public override double WeightedCoverage
        {
            get
            {
                return GetWeightedCoverage();
            }
        }

        /// <summary>
        /// Parses the serial port data stream to a basketball array.
        /// </summary>
        /// <returns>
        /// Array of chars sent from port to grid.
        /// </returns>
        public override char[] ParseToSbData()
        {
            SetSbData();
            SetClock();
            // Shot clock tenths are not written; only the two seconds digits go into positions 8
            // and 9.
            InsertCharData(HomeDoubleBonus, 6);
            InsertCharData(GuestDoubleBonus, 7);
            InsertCharData(ShotClockSecondTens, 8);
            InsertCharData(ShotClockSecondOnes, 9);
            InsertDataFromEndToStart(HomeScore, 10, 12);
            InsertDataFromEndToStart(GuestScore, 13, 15);
            InsertCharData(HomePossession, 16);
            InsertCharData(GuestPossession, 17);
            InsertCharData(HomeTimeouts, 18);
            InsertCharData(GuestTimeouts, 19);
            InsertCharData(HomeBonus, 20);
            InsertCharData(GuestBonus, 21);
            InsertDataFromEndToStart(HomeFouls, 22, 23);
            InsertDataFromEndToStart(GuestFouls, 24, 25);
            InsertDataFromEndToStart(FoulPlayer, 26, 27);
            InsertCharData(FoulPlayerNumberOfFouls, 28);
            InsertCharData(Period, 29);
            InsertCharData(Horn, 30);
            InsertData(HomeTeamName, 31, 38);
            InsertData(GuestTeamName, 39, 46);
            InsertDataFromEndToStart(HomePlayer1, 47, 48);
            InsertCharData(HomePlayer1FoulNumber, 49);
            InsertDataFromEndToStart(HomePlayer1Points, 50, 51);
            InsertDataFromEndToStart(HomePlayer2, 52, 53);
            InsertCharData(HomePlayer2FoulNumber, 54);
            InsertDataFromEndToStart(HomePlayer2Points, 55, 56);
            // Timeout counts use the even positions 60-66 only; the odd positions between them are
            // left as SetSbData set them.
            InsertCharData(HomeFullTimeouts, 60);
            InsertCharData(HomePartialTimeouts, 62);
            InsertCharData(GuestFullTimeouts, 64);
            InsertCharData(GuestPartialTimeouts, 66);
            InsertDataFromEndToStart(HomePlayer3, 67, 68);
            InsertCharData(HomePlayer3FoulNumber, 69);
            InsertDataFromEndToStart(HomePlayer3Points, 70, 71);
            InsertDataFromEndToStart(HomePlayer4, 72, 73);
            InsertCharData(HomePlayer4FoulNumber, 74);
            InsertDataFromEndToStart(HomePlayer4Points, 75, 76);
            InsertDataFromEndToStart(HomePlayer5, 77, 78);
            InsertCharData(HomePlayer5FoulNumber, 79);
            InsertDataFromEndToStart(HomePlayer5Points, 80, 81);
            InsertCharData(HomeBottomCenter, 82);
            InsertDataFromEndToStart(GuestPlayer1, 83, 84);
            InsertCharData(GuestPlayer1FoulNumber, 85);
            InsertDataFromEndToStart(GuestPlayer1Points, 86, 87);
            InsertDataFromEndToStart(GuestPlayer2, 88, 89);
            InsertCharData(GuestPlayer2FoulNumber, 90);
            InsertDataFromEndToStart(GuestPlayer2Points, 91, 92);
            InsertDataFromEndToStart(GuestPlayer3, 93, 94);
            InsertCharData(GuestPlayer3FoulNumber, 95);
            InsertDataFromEndToStart(GuestPlayer3Points, 96, 97);
            // The timeout clock string is always four characters, filling 112-115.
            InsertData(TimeoutClock, 112, 115);
            InsertDataFromEndToStart(GuestPlayer4, 121, 122);
            InsertCharData(GuestPlayer4FoulNumber, 123);
            InsertDataFromEndToStart(GuestPlayer4Points, 124, 125);
            InsertDataFromEndToStart(GuestPlayer5, 126, 127);
            InsertCharData(GuestPlayer5FoulNumber, 128);
            InsertDataFromEndToStart(GuestPlayer5Points, 129, 130);
            return _sbdata;
        }

        /// <summary>
        /// Swaps the home and guest team information.
        /// </summary>
        /// <returns>
        /// Sport object.
        /// </returns>
        public override Sport SwapTeamInformation()
        {
            // The clone keeps shot clock, period, horn, foul player and timeout clock values
            // unchanged; only team-specific fields are exchanged.
            var swap = (Basketball) MemberwiseClone();
            swap.GuestDoubleBonus = HomeDoubleBonus;
            swap.HomeDoubleBonus = GuestDoubleBonus;
            swap.GuestScoreHundreds = HomeScoreHundreds;
            swap.HomeScoreHundreds = GuestScoreHundreds;
            swap.GuestScoreTens = HomeScoreTens;
            swap.HomeScoreTens = GuestScoreTens;
            swap.GuestScoreOnes = HomeScoreOnes;
            swap.HomeScoreOnes = GuestScoreOnes;

            // Possession arrows point to a side, so they are mirrored rather than copied: home '<'
            // becomes guest '>', and guest '>' becomes home '<'.
            if (HomePossession == '<')
            {
                swap.GuestPossession = '>';
                swap.HomePossession = ' ';
            }
            else
                if (GuestPossession == '>')
                {
                    swap.GuestPossession = ' ';
                    swap.HomePossession = '<';
                }
            swap.GuestTimeouts = HomeTimeouts;
            swap.HomeTimeouts = GuestTimeouts;
            swap.GuestBonus = HomeBonus;
            swap.HomeBonus = GuestBonus;
            swap.GuestFoulTens = HomeFoulTens;
            swap.HomeFoulTens = GuestFoulTens;
            swap.GuestFoulOnes = HomeFoulOnes;
            swap.HomeFoulOnes = GuestFoulOnes;

            swap.GuestTeamName = HomeTeamName;
            swap.HomeTeamName = GuestTeamName;
            swap.GuestPlayer1 = HomePlayer1;
            swap.HomePlayer1 = GuestPlayer1;
            swap.GuestPlayer1FoulNumber = HomePlayer1FoulNumber;
            swap.HomePlayer1FoulNumber = GuestPlayer1FoulNumber;
            swap.GuestPlayer1Points = HomePlayer1Points;
            swap.HomePlayer1Points = GuestPlayer1Points;
            swap.GuestPlayer2 = HomePlayer2;
            swap.HomePlayer2 = GuestPlayer2;
            swap.GuestPlayer2FoulNumber = HomePlayer2FoulNumber;
            swap.HomePlayer2FoulNumber = GuestPlayer2FoulNumber;
            swap.GuestPlayer2Points = HomePlayer2Points;
            swap.HomePlayer2Points = GuestPlayer2Points;
            swap.GuestPlayer3 = HomePlayer3;
            swap.HomePlayer3 = GuestPlayer3;
            swap.GuestPlayer3FoulNumber = HomePlayer3FoulNumber;
            swap.HomePlayer3FoulNumber = GuestPlayer3FoulNumber;
            swap.GuestPlayer3Points = HomePlayer3Points;
            swap.HomePlayer3Points = GuestPlayer3Points;
            swap.GuestPlayer4 = HomePlayer4;
            swap.HomePlayer4 = GuestPlayer4;
            swap.GuestPlayer4FoulNumber = HomePlayer4FoulNumber;
            swap.HomePlayer4FoulNumber = GuestPlayer4FoulNumber;
            swap.GuestPlayer4Points = HomePlayer4Points;
            swap.HomePlayer4Points = GuestPlayer4Points;
            swap.GuestPlayer5 = HomePlayer5;
            swap.HomePlayer5 = GuestPlayer5;
            swap.GuestPlayer5FoulNumber = HomePlayer5FoulNumber;
            swap.HomePlayer5FoulNumber = GuestPlayer5FoulNumber;
            swap.GuestPlayer5Points = HomePlayer5Points;
            swap.HomePlayer5Points = GuestPlayer5Points;
            swap.GuestFullTimeouts = HomeFullTimeouts;
            swap.HomeFullTimeouts = GuestFullTimeouts;
            swap.GuestPartialTimeouts = HomePartialTimeouts;
            swap.HomePartialTimeouts = GuestPartialTimeouts;
            return swap;
        }

        /// <summary>
        /// Gets the weighted coverage.
        /// </summary>
        /// <returns>
        /// Double value.
        /// </returns>
        private double GetWeightedCoverage()
        {
            // Weights add to 100, so the result runs from 0.0 to 1.0; e.g. clock, both scores and
            // period present with no possession or names gives 78, or 0.78.
            var total = 0;
            // The clock and scores are built from chars, so their points are added only when
            // not every digit is blank.
            if (!string.IsNullOrWhiteSpace(
                    $"{ClockMinutesTens}{ClockMinutesOnes}{ClockSecondTens}{ClockSecondOnes}{ClockTenthsSecond}"))
                total += 30;
            if (!string.IsNullOrWhiteSpace(HomeScore)) total += 20;
            if (!string.IsNullOrWhiteSpace(GuestScore)) total += 20;
            if (HomePossession != ' ' || GuestPossession != ' ') total += 10;
            // Period counts only when it is not a blank space.
            if (Period != ' ') total += 8;
            if (!string.IsNullOrEmpty(HomeTeamName)) total += 6;
            if (!string.IsNullOrEmpty(GuestTeamName)) total += 6;
            return (total)/100d;
        }
    }
}
