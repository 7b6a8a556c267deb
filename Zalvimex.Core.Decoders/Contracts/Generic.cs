/*
 * Holds a general scoreboard state as single characters and writes it to positions 2 to 25 of the
 * scoreboard array. The timeout timer and the three-digit scores are first joined into strings.
 * SwapTeamInformation returns a copy with team names, scores, fouls and timeout counts exchanged
 * between home and guest.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class Generic : Sport
    {
        public char TOTimerMinutesOnes { get; set; }
        public char TOTimerSecondsTens { get; set; }
        public char TOTimerSecondsOnes { get; set; }
        public char HomeHundreds { get; set; }
        public char HomeTens { get; set; }
        public char HomeOnes { get; set; }
        public char GuestHundreds { get; set; }
        public char GuestTens { get; set; }
        public char GuestOnes { get; set; }
        /// <summary>
        /// Joins three characters in order, minutes ones then seconds tens and ones, so '1', '3',
        /// '0' give "130" for positions 2–4.
        /// </summary>
        public string TOTimer
        {
            get
            {
                return $"{TOTimerMinutesOnes}{TOTimerSecondsTens}{TOTimerSecondsOnes}";
            }
        }
        public char ClockDigit1 { get; set; }
        public char ClockDigit2 { get; set; }
        public char ClockDigit3 { get; set; }
        public char ClockDigit4 { get; set; }

        /// <summary>
        /// Example: HomeHundreds '1', HomeTens '0', HomeOnes '5' give "105", which goes to
        /// positions 9–11.
        /// </summary>
        public string Home
        {
            get
            {
                return $"{HomeHundreds}{HomeTens}{HomeOnes}";
            }
        }

        public string Guest
        {
            get
            {
                return $"{GuestHundreds}{GuestTens}{GuestOnes}";
            }
        }
        public char Period { get; set; }
        public char HomeFouls { get; set; }
        public char GuestFouls { get; set; }
        public char HomeNumberOfTO { get; set; }
        public char GuestNumberOfTO { get; set; }

        public char ClockRun { get; set; }

        public char PlayClockRun { get; set; }

        public char PlayClockDisplay { get; set; }

        /// <summary>
        /// Unlike the joined values above, this is one settable string, written to the two
        /// positions 24–25.
        /// </summary>
        public string PlayClock{ get; set; }

        public override char[] ParseToSbData()
        {
            this.SetSbData();

            InsertDataFromEndToStart(this.TOTimer, 2, 4);
            InsertCharData(this.ClockDigit1, 5);
            InsertCharData(this.ClockDigit2, 6);
            InsertCharData(this.ClockDigit3, 7);
            InsertCharData(this.ClockDigit4, 8);
            InsertDataFromEndToStart(this.Home, 9, 11);
            InsertDataFromEndToStart(this.Guest, 12, 14);
            InsertCharData(this.Period, 15);
            InsertCharData(this.HomeFouls, 16);
            InsertCharData(this.GuestFouls, 17);
            InsertCharData(this.HomeNumberOfTO, 18);
            InsertCharData(this.GuestNumberOfTO, 19);
            // ClockMode is inherited from Sport and sits between the timeout counts and the run
            // and display flags.
            InsertCharData(this.ClockMode, 20);
            InsertCharData(this.ClockRun, 21);
            InsertCharData(this.PlayClockRun, 22);
            InsertCharData(this.PlayClockDisplay, 23);
            InsertDataFromEndToStart(this.PlayClock, 24, 25);

            return this._sbdata;
        }

        /// <summary>
        /// Only side-specific values trade places, each read from this so none is overwritten
        /// before it is copied. Period, clock digits, timers and the run and display flags stay as
        /// cloned.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            Generic sport = (Generic)this.MemberwiseClone();

            sport.GuestTeamName = this.HomeTeamName;
            sport.HomeTeamName = this.GuestTeamName;
            sport.GuestHundreds = this.HomeHundreds;
            sport.HomeHundreds = this.GuestHundreds;
            sport.GuestTens = this.HomeTens;
            sport.HomeTens = this.GuestTens;
            sport.GuestOnes = this.HomeOnes;
            sport.HomeOnes = this.GuestOnes;
            sport.GuestFouls = this.HomeFouls;
            sport.HomeFouls = this.GuestFouls;
            sport.GuestNumberOfTO = this.HomeNumberOfTO;
            sport.HomeNumberOfTO = this.GuestNumberOfTO;

            return sport;
        }
    }
}
