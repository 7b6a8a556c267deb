/*
 * Wrestling score data is held as single digit characters, and read-only properties join them into
 * display strings. ParseToSbData writes every field into the scoreboard character buffer at fixed
 * positions. SwapTeamInformation returns a copy with the home and guest sides exchanged. Clock,
 * team name and status fields come from the Sport base.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class Wrestling : Sport
    {
        #region  GET-SET

        public char AdvantageTimeMinutesOnes { get; set; }
        public char AdvantageTimeSecondTens { get; set; }
        public char AdvantageTimeSecondOnes { get; set; }

        public char HomeMatchHundreds { get;set; }
        public char HomeMatchTens { get;set; }
        public char HomeMatchOnes { get;set; }

        public char HomeMatchScoreTens { get;set; }
        public char HomeMatchScoreOnes { get;set; }
        public char GuestMatchScoreTens { get;set; }
        public char GuestMatchScoreOnes { get;set; }

        public char HomeScoreTens { get;set; }
        public char HomeScoreOnes{ get;set; }
        public char GuestScoreTens { get;set; }
        public char GuestScoreOnes { get;set; }
        #region Derived Data
        /// <summary>
        /// Each derived string lists its digit characters in order, so blanks stay in place; ' ',
        /// '1', '2' gives " 12".
        /// </summary>
        public string HomeMatch
        { get{ return $"{HomeMatchHundreds}{HomeMatchTens}{HomeMatchOnes}" ;} }
      

        public string HomeScore
        { get{ return $"{HomeScoreTens}{HomeScoreOnes}" ;} }

      public string HomeMatchScore
        { get { return $"{HomeMatchScoreTens}{HomeMatchScoreOnes}"; } }
        
        

        public string GuestScore
        { get { return $"{GuestScoreTens}{GuestScoreOnes}"; } }

        public string GuestMatchScore
        { get { return $"{GuestMatchScoreTens}{GuestMatchScoreOnes}"; } }
        #endregion



        public string WeightClass { get;set; }


        
        /// <summary>
        /// Shaped m:ss, so '1', '0' and '5' give "1:05".
        /// </summary>
        public string AdvantageTime
        { get{ return $"{AdvantageTimeMinutesOnes}:{AdvantageTimeSecondTens}{AdvantageTimeSecondOnes}" ;} }
        
        
        
        
        
        public char AdvantageHome { get;set; }
        public char AdvantageGuest{ get;set; }
        public char Period { get;set; }
        public char Horn { get;set; }
       
        #endregion

        /// <inheritdoc />
        public override char[] ParseToSbData()
        {
            // SetSbData prepares _sbdata before any field is written. Positions 2 to 6 then take
            // clock digits, 8 to 30 match data, 31 to 46 team names, and 116 to 118 status and
            // mode.
            SetSbData();

            InsertCharData(ClockMinutesTens, 2);
            InsertCharData(ClockMinutesOnes, 3);
            InsertCharData(ClockSecondTens, 4);
            InsertCharData(ClockSecondOnes, 5);
            InsertCharData(ClockTenthsSecond, 6);
            InsertDataFromEndToStart(HomeMatch, 8, 10);
            InsertDataFromEndToStart(HomeScore, 11, 12);
            InsertDataFromEndToStart(HomeMatchScore, 13, 14);
            InsertDataFromEndToStart(GuestScore, 15, 16);
            InsertDataFromEndToStart(GuestMatchScore, 17, 18);
            InsertDataFromEndToStart(WeightClass, 19, 21);
            InsertCharData(AdvantageTimeMinutesOnes, 22);
            InsertCharData(AdvantageTimeSecondTens, 23);
            InsertCharData(AdvantageTimeSecondOnes, 24);
            InsertCharData(AdvantageHome, 25);
            InsertCharData(AdvantageGuest, 26);
            InsertCharData(Period, 29);
            InsertCharData(Horn, 30);
            InsertData(HomeTeamName, 31, 38);
            InsertData(GuestTeamName, 39, 46);
            InsertCharData(ClockStatus, 116);
            InsertCharData(ClockMode, 117);
            InsertCharData(PlayClockStatusInternal, 118);

            return _sbdata;

 
        }

        public override Sport SwapTeamInformation()
        {
            // MemberwiseClone makes a shallow copy, so clock, period, horn, weight class and
            // HomeMatch carry over unchanged. This instance is not modified, and each swapped
            // value is read from this, not from s.
            var s = (Wrestling)MemberwiseClone();

            s.GuestScoreTens = this.HomeScoreTens;
            s.HomeScoreTens = this.GuestScoreTens;

            s.GuestScoreOnes = this.HomeScoreOnes;
            s.HomeScoreOnes = this.GuestScoreOnes;

            s.GuestTeamName = this.HomeTeamName;
            s.HomeTeamName = this.GuestTeamName;

            s.GuestMatchScoreTens = this.HomeMatchScoreTens;
            s.HomeMatchScoreTens = this.GuestMatchScoreTens;
            s.GuestMatchScoreOnes = this.HomeMatchScoreOnes;
            s.HomeMatchScoreOnes = this.GuestMatchScoreOnes;
            s.GuestScoreTens = this.HomeScoreTens;

            s.HomeScoreTens = this.GuestScoreTens;
            s.GuestScoreOnes = this.HomeScoreOnes;
            s.HomeScoreOnes = this.GuestScoreOnes;

            // Advantage flags swap sides as well, so an advantage shown for home appears for guest
            // in the copy.
            s.AdvantageGuest = this.AdvantageHome;
            s.AdvantageHome = this.AdvantageGuest;

            return s;
        }
    }
}
