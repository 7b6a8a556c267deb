/*
 * Holds a rodeo scoreboard state: a clock shown down to three decimal places, plus the current
 * rider, the leader and the previous rider. ParseToSbData calls SetSbData, but not SetClock, and
 * writes the clock digits itself at 2 to 8.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class Rodeo : Sport
    {
        public char ClockHundreths { get; set; }
        public char ClockMilliSeconds { get; set; }

        /// <summary>
        /// Joins seven clock chars into minutes, seconds and three decimal digits. For example,
        /// chars 0,1,2,3,4,5,6 give "01:23.456".
        /// </summary>
        public override string Clock
        {
            get
            {
                return $"{ ClockMinutesTens }{ ClockMinutesOnes }{ ':' }{ ClockSecondTens }{ ClockSecondOnes }{ '.' }{ ClockTenthsSecond }{ ClockHundreths }{ ClockMilliSeconds }";
            }
        }

        public string RiderNumber { get; set; }
        public string RiderScore { get; set; }
        public char Penalty { get; set; }
        public char ReRide { get; set; }
        public string LeaderNumber { get; set; }
        public string LeaderScore { get; set; }

        public string PrevRiderNumber { get; set; }
        public string PrevRiderScore { get; set; }

        public override char[] ParseToSbData()
        {
            // SetClock is not called here. Instead, the seven clock chars are written directly to
            // slots 2 to 8, in the same order as Clock shows them.
            this.SetSbData();

            this.InsertCharData(ClockMinutesTens, 2);
            this.InsertCharData(ClockMinutesOnes, 3);
            this.InsertCharData(ClockSecondTens, 4);
            this.InsertCharData(ClockSecondOnes, 5);
            this.InsertCharData(ClockTenthsSecond, 6);
            this.InsertCharData(ClockHundreths, 7);
            this.InsertCharData(ClockMilliSeconds, 8);

            // Rider, leader and previous rider each use a four-slot number range and a seven-slot
            // score range.
            this.InsertDataFromEndToStart(RiderNumber, 10, 13);
            this.InsertDataFromEndToStart(RiderScore, 14, 20);
            this.InsertCharData(Penalty, 22);
            this.InsertCharData(ReRide, 23);

            this.InsertDataFromEndToStart(LeaderNumber, 25, 28);
            this.InsertDataFromEndToStart(LeaderScore, 29, 35);

            this.InsertDataFromEndToStart(PrevRiderNumber, 37, 40);
            this.InsertDataFromEndToStart(PrevRiderScore, 41, 47);

            // Clock status and mode are written at 116 and 117; the slots in between are not
            // touched by this method.
            this.InsertCharData(ClockStatus, 116);
            this.InsertCharData(ClockMode, 117);

            return this._sbdata;
        }

        /// <summary>
        /// Returns a shallow copy with nothing exchanged, because this state has no home and guest
        /// fields.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            return (Sport) this.MemberwiseClone();
        }
    }
}
