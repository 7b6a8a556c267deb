using System;

namespace Zalvimex.Core.Decoders.Contracts
{
    /// <summary>
    /// Sets the field of baseball and softball facility.
    /// </summary>
    public class BaseballSoftball : Sport
    {
       
        #region GuestHitsAndRuns

        /// <summary>
        /// Gets or sets the guest team total runs tens place.
        /// </summary>
        /// <value>
        /// The guest team total runs scored tens place.
        /// </value>
        public char GuestRunTens { get; set; }

        /// <summary>
        /// Gets or sets the guest team total runs scored ones place.
        /// </summary>
        /// <value>
        /// The guest team total runs scored ones place.
        /// </value>
        public char GuestRunOnes { get; set; }
        
        /// <summary>
        /// Gets or sets the guest team total hits scored tens place.
        /// </summary>
        /// <value>
        /// The guest team total hits scored tens place.
        /// </value>
        /// <returns>
        /// Hits data character.
        /// </returns>
        public char GuestHitsTens { get; set; }

        /// <summary>
        /// Gets or sets the guest team total hits scored ones place.
        /// </summary>
        /// <value>
        /// The guest team total hits scored ones place.
        /// </value>
        /// <returns>
        /// Hits data character.
        /// </returns>
        public char GuestHitsOnes { get; set; }

       #endregion

        #region HomeHitsAndRuns

        
        /// <summary>
        /// Gets or sets the home team total runs scored tens place.
        /// </summary>
        /// <value>
        /// The home team total runs scored tens place.
        /// </value>
        public char HomeRunTens { get; set; }

        /// <summary>
        /// Gets or sets the home team total runs scored ones place.
        /// </summary>
        /// <value>
        /// The home team total runs scored ones place.
        /// </value>
        public char HomeRunOnes { get; set; }

        /// <summary>
        /// Gets or sets the home team hits scored tens place.
        /// </summary>
        /// <value>
        /// The home team hits scored tens place.
        /// </value>
        public char HomeHitsTens { get; set; }

        /// <summary>
        /// Gets or sets the home team hits scored ones place.
        /// </summary>
        /// <value>
        /// The home team hits scored ones place.
        /// </value>
        public char HomeHitsOnes { get; set; }

        #endregion

        #region Bat and Inning

        /// <summary>
        /// Gets or sets the at-bat tens place.
        /// </summary>
        /// <value>
        /// The at-bat tens place.
        /// </value>
        /// <returns>
        /// Character for at-bat tens place.
        /// </returns>
        public char AtBatTens { get; set; }

        /// <summary>
        /// Gets or sets the at-bat ones place.
        /// </summary>
        /// <value>
        /// The at-bat ones place.
        /// </value>
        /// <returns>
        /// Character for at-bat ones place.
        /// </returns>
        public char AtBatOnes { get; set; }

        /// <summary>
        /// Gets or sets the inning tens place
        /// </summary>
        /// <value>
        /// The inning tens place
        /// </value>
        /// <returns>
        /// Character at inning tens place
        /// </returns>
        public char InningTens { get; set; }

        /// <summary>
        /// Gets or sets the inning ones place
        /// </summary>
        /// <value>
        /// The inning ones place.
        /// </value>
        /// <returns>
        /// Character at inning ones place.
        /// </returns>
        public char InningOnes { get; set; }

        #endregion

        #region Clock

        /// <summary>
        /// Gets or sets the pitch clock minutes tens place.
        /// </summary>
        /// <value>
        /// The pitch clock minutes tens.
        /// </value>
        public char PitchClockMinutesTens { get; set; }

        /// <summary>
        /// Gets or sets the pitch clock minutes ones place.
        /// </summary>
        /// <value>
        /// The pitch clock minutes ones.
        /// </value>
        public char PitchClockMinutesOnes { get; set; }

        /// <summary>
        /// Gets or sets the pitch clock second tens place.
        /// </summary>
        /// <value>
        /// The pitch clock second tens.
        /// </value>
        public char PitchClockSecondTens { get; set; }

        /// <summary>
        /// Gets or sets the pitch clock second ones place.
        /// </summary>
        /// <value>
        /// The pitch clock second ones.
        /// </value>
        public char PitchClockSecondOnes { get; set; }

        #endregion

        #region Count
        
        /// <summary>
        /// Gets or sets the balls.
        /// </summary>
        /// <value>
        /// The balls.
        /// </value>
        public char Balls { get; set; }

        /// <summary>
        /// Gets or sets the strikes.
        /// </summary>
        /// <value>
        /// The strikes.
        /// </value>
        public char Strikes { get; set; }

        /// <summary>
        /// Gets or sets the outs.
        /// </summary>
        /// <value>
        /// The outs.
        /// </value>
        public char Outs { get; set; } 
        #endregion

        /// <summary>
        /// Gets the inning.
        /// </summary>
        /// <value>
        /// The inning.
        /// </value>
        public string Inning
        {
            get
            {
                return $"{InningTens}{InningOnes}";  
            }
        }

        /// <summary>
        /// Gets the guest team total runs scored.
        /// </summary>
        /// <value>
        /// The guest runs.
        /// </value>
        public string GuestRuns
        {
            get
            {
                return $"{GuestRunTens}{GuestRunOnes}";
            }
        }

        /// <summary>
        /// Gets the home team total runs scored.
        /// </summary>
        /// <value>
        /// The home runs.
        /// </value>
        public string HomeRuns
        {
            get
            {
                return $"{HomeRunTens}{HomeRunOnes}";
            }
        }

        /// <summary>
        /// Gets or sets the top bottom inning.
        /// </summary>
        /// <value>
        /// The top bottom inning.
        /// </value>
        public char TopBottomInning { get; set; }

        /// <summary>
        /// Gets the guest team total hits scored.
        /// </summary>
        /// <value>
        /// The guest hits scored.
        /// </value>
        public string GuestHits
        {
            get
            {
                return $"{GuestHitsTens}{GuestHitsOnes}";
            }
        }

        /// <summary>
        /// Gets the home team total hits scored.
        /// </summary>
        /// <value>
        /// The home hits.
        /// </value>
        public string HomeHits
        {
            get
            {
                return $"{HomeHitsTens}{HomeHitsOnes}";
            }
        }

        /// <summary>
        /// Gets or sets the guest errors.
        /// </summary>
        /// <value>
        /// The guest errors.
        /// </value>
        public char GuestErrors { get; set; }

        /// <summary>
        /// Gets or sets the home errors.
        /// </summary>
        /// <value>
        /// The home errors.
        /// </value>
        public char HomeErrors { get; set; }

        /// <summary>
        /// Gets the at-bat.
        /// </summary>
        /// <value>
        /// The at bat.
        /// </value>
        public string AtBat
        {
            get
            {
                return $"{AtBatTens}{AtBatOnes}";
            }
        }

        /// <summary>
        /// Gets or sets the error flag.
        /// </summary>
        /// <value>
        /// The error flag.
        /// </value>
        public char ErrorFlag { get; set; }

        /// <summary>
        /// Gets or sets the guest error number.
        /// </summary>
        /// <value>
        /// The guest error number.
        /// </value>
        public char GuestErrorNumber { get; set; }

        /// <summary>
        /// Gets or sets the top of inning.
        /// </summary>
        /// <value>
        /// The top of inning.
        /// </value>
        public char TopOfInning { get; set; }

        /// <summary>
        /// Gets or sets the bottom of inning.
        /// </summary>
        /// <value>
        /// The bottom of inning.
        /// </value>
        public char BottomOfInning { get; set; }

        /// <summary>
        /// Gets or sets the guest team total runs scored for inning 1
        /// </summary>
        /// <value>
        /// The guest inning1.
        /// </value>
        public char GuestInning1 { get; set; }

        /// <summary>
        /// Gets or sets the home inning1.
        /// </summary>
        /// <value>
        /// The home inning1.
        /// </value>
        public char HomeInning1 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning2.
        /// </summary>
        /// <value>
        /// The guest inning2.
        /// </value>
        public char GuestInning2 { get; set; }

        /// <summary>
        /// Gets or sets the home inning2.
        /// </summary>
        /// <value>
        /// The home inning2.
        /// </value>
        public char HomeInning2 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning3.
        /// </summary>
        /// <value>
        /// The guest inning3.
        /// </value>
        public char GuestInning3 { get; set; }

        /// <summary>
        /// Gets or sets the home inning3.
        /// </summary>
        /// <value>
        /// The home inning3.
        /// </value>
        public char HomeInning3 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning4.
        /// </summary>
        /// <value>
        /// The guest inning4.
        /// </value>
        public char GuestInning4 { get; set; }

        /// <summary>
        /// Gets or sets the home inning4.
        /// </summary>
        /// <value>
        /// The home inning4.
        /// </value>
        public char HomeInning4 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning5.
        /// </summary>
        /// <value>
        /// The guest inning5.
        /// </value>
        public char GuestInning5 { get; set; }

        /// <summary>
        /// Gets or sets the home inning5.
        /// </summary>
        /// <value>
        /// The home inning5.
        /// </value>
        public char HomeInning5 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning6.
        /// </summary>
        /// <value>
        /// The guest inning6.
        /// </value>
        public char GuestInning6 { get; set; }

        /// <summary>
        /// Gets or sets the home inning6.
        /// </summary>
        /// <value>
        /// The home inning6.
        /// </value>
        public char HomeInning6 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning7.
        /// </summary>
        /// <value>
        /// The guest inning7.
        /// </value>
        public char GuestInning7 { get; set; }

        /// <summary>
        /// Gets or sets the home inning7.
        /// </summary>
        /// <value>
        /// The home inning7.
        /// </value>
        public char HomeInning7 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning8.
        /// </summary>
        /// <value>
        /// The guest inning8.
        /// </value>
        public char GuestInning8 { get; set; }

        /// <summary>
        /// Gets or sets the home inning8.
        /// </summary>
        /// <value>
        /// The home inning8.
        /// </value>
        public char HomeInning8 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning9.
        /// </summary>
        /// <value>
        /// The guest inning9.
        /// </value>
        public char GuestInning9 { get; set; }

        /// <summary>
        /// Gets or sets the home inning9.
        /// </summary>
        /// <value>
        /// The home inning9.
        /// </value>
        public char HomeInning9 { get; set; }

        /// <summary>
        /// Gets or sets the guest inning10.
        /// </summary>
        /// <value>
        /// The guest inning10.
        /// </value>
        public char GuestInning10 { get; set; }

        /// <summary>
        /// Gets or sets the home inning10.
        /// </summary>
        /// <value>
        /// The home inning10.
        /// </value>
        public char HomeInning10 { get; set; }

        /// <summary>
        /// Gets or sets the runner on first indicator.
        /// </summary>
        /// <value>
        /// The on first indicator.
        /// </value>
        public char OnFirst { get; set; }

        /// <summary>
        /// Gets or sets the runner on second indicator.
        /// </summary>
        /// <value>
        /// The on second indicator.
        /// </value>
        public char OnSecond { get; set; }

        /// <summary>
        /// Gets or sets the runner on third indicator.
        /// </summary>
        /// <value>
        /// The on third indicator.
        /// </value>
        public char OnThird { get; set; }

        /// <summary>
        /// Gets or sets the pitch speed.
        /// </summary>
        /// <value>
        /// The pitch speed.
        /// </value>
        public string PitchSpeed { get; set; }

        /// <summary>
        /// Gets or sets the pitch count.
        /// </summary>
        /// <value>
        /// The pitch count.
        /// </value>
        public string PitchCount { get; set; }

        /// <summary>
        /// Gets the pitch clock.
        /// </summary>
        /// <value>
        /// The pitch clock.
        /// </value>
        public string PitchClock
        {
            get
            { 
               return BuildNormalClock(PitchClockMinutesTens, PitchClockMinutesOnes, PitchClockSecondTens,
                   PitchClockSecondOnes);
                    
            }
            
        }

        /// <summary>
        /// Parses the serial port data stream to a baseball or softball array.
        /// </summary>
        /// <returns>
        /// Array of chars sent from port to grid.
        /// </returns>
        public override char[] ParseToSbData()
        {
            // Base fields and the clock are written first, then each field overwrites its fixed
            // positions; the positions must stay in step with the receiving layout.
            SetSbData();
            SetClock();
            InsertCharData(Balls, 6);
            InsertCharData(Strikes, 7);
            InsertCharData(Outs, 8);
            // Multi-character values are written from the end, so a shorter value stays
            // right-aligned in its slot.
            InsertDataFromEndToStart(Inning, 9, 10);
            InsertDataFromEndToStart(GuestRuns, 11, 12);
            InsertDataFromEndToStart(HomeRuns, 13, 14);
            InsertCharData(TopBottomInning, 15);
            InsertDataFromEndToStart(GuestHits, 16, 17);
            InsertDataFromEndToStart(HomeHits, 18, 19);
            InsertCharData(GuestErrors, 20);
            InsertCharData(HomeErrors, 21);
            InsertDataFromEndToStart(AtBat, 22, 23);
            InsertCharData(ErrorFlag, 24);
            InsertCharData(GuestErrorNumber, 25);
            InsertCharData(TopOfInning, 26);
            InsertCharData(BottomOfInning, 27);
            InsertCharData(GuestInning1, 30);
            InsertCharData(HomeInning1, 31);
            InsertCharData(GuestInning2, 32);
            InsertCharData(HomeInning2, 33);
            InsertCharData(GuestInning3, 34);
            InsertCharData(HomeInning3, 35);
            InsertCharData(GuestInning4, 36);
            InsertCharData(HomeInning4, 37);
            InsertCharData(GuestInning5, 38);
            InsertCharData(HomeInning5, 39);
            InsertCharData(GuestInning6, 40);
            InsertCharData(HomeInning6, 41);
            InsertCharData(GuestInning7, 42);
            InsertCharData(HomeInning7, 43);
            InsertCharData(GuestInning8, 44);
            InsertCharData(HomeInning8, 45);
            InsertCharData(GuestInning9, 46);
            InsertCharData(HomeInning9, 47);
            InsertCharData(GuestInning10, 48);
            InsertCharData(HomeInning10, 49);
            // Team names fill positions from the start, so up to eight characters fit in 50-57 and
            // 58-65.
            InsertData(GuestTeamName, 50, 57);
            InsertData(HomeTeamName, 58, 65);
            InsertCharData(OnFirst, 66);
            InsertCharData(OnSecond, 67);
            InsertCharData(OnThird, 68);
            // Pitch speed and count each take three positions, right-aligned.
            InsertDataFromEndToStart(PitchSpeed, 69, 71);
            InsertDataFromEndToStart(PitchCount, 72, 74);
            InsertCharData(PitchClockMinutesTens, 75);
            InsertCharData(PitchClockMinutesOnes, 76);
            InsertCharData(PitchClockSecondTens, 77);
            InsertCharData(PitchClockSecondOnes, 78); 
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
            // MemberwiseClone copies every field, including ones not swapped here such as the
            // count, inning, bases, at-bat and pitch data, which stay as they are; the current
            // object is left unchanged.
            var swap = (BaseballSoftball) MemberwiseClone();
            // Each pair reads from the original object, not the clone, so assignment order does
            // not matter.
            swap.GuestRunTens = HomeRunTens;
            swap.HomeRunTens = GuestRunTens;
            swap.GuestRunOnes = HomeRunOnes;
            swap.HomeRunOnes = GuestRunOnes;
            swap.GuestHitsTens = HomeHitsTens;
            swap.HomeHitsTens = GuestHitsTens;
            swap.GuestHitsOnes = HomeHitsOnes;
            swap.HomeHitsOnes = GuestHitsOnes;
            swap.GuestErrors = HomeErrors;
            swap.HomeErrors = GuestErrors;
            swap.GuestInning1 = HomeInning1;
            swap.HomeInning1 = GuestInning1;
            swap.GuestInning2 = HomeInning2;
            swap.HomeInning2 = GuestInning2;
            swap.GuestInning3 = HomeInning3;
            swap.HomeInning3 = GuestInning3;
            swap.GuestInning4 = HomeInning4;
            swap.HomeInning4 = GuestInning4;
            swap.GuestInning5 = HomeInning5;
            swap.HomeInning5 = GuestInning5;
            swap.GuestInning6 = HomeInning6;
            swap.HomeInning6 = GuestInning6;
            swap.GuestInning7 = HomeInning7;
            swap.HomeInning7 = GuestInning7;
            swap.GuestInning8 = HomeInning8;
            swap.HomeInning8 = GuestInning8;
            swap.GuestInning9 = HomeInning9;
            swap.HomeInning9 = GuestInning9;
            swap.GuestInning10 = HomeInning10;
            swap.HomeInning10 = GuestInning10;
            // ErrorFlag and GuestErrorNumber are not swapped.
            swap.GuestTeamName = HomeTeamName;
            swap.HomeTeamName = GuestTeamName;
            return swap;
        }
    }
}
