/*
 * SwimmingDetail carries up to eight swimming lanes, each with a finish flag, a split, a place and
 * a lane clock, plus the main race clock. ParseToSbData writes the shared header, the five clock
 * digits into 2-6, then the eight lanes in consecutive 11-character blocks starting at 7, and
 * ClockMode at 117. It writes the clock digits directly instead of calling SetClock, so positions
 * 116 and 118 are not set here.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class SwimmingDetail : Sport
    {
        /// <summary>
        /// Joins the raw digits with no blank handling: ' ','1','2','3','4' gives " 1:23.4".
        /// </summary>
        public override string Clock => $"{ClockMinutesTens}" +
                                               $"{ClockMinutesOnes}" +
                                               $"{':'}" +
                                               $"{ClockSecondTens}" +
                                               $"{ClockSecondOnes}" +
                                               $"{'.'}" +
                                               $"{ClockTenthsSecond}";

        public char FinishFlag1 { get; set; }
        public string Split1 { get; set; }
        public char Place1 { get; set; }
        public string Clock1 { get; set; }

        public char FinishFlag2 { get; set; }
        public string Split2 { get; set; }
        public char Place2 { get; set; }
        public string Clock2 { get; set; }

        public char FinishFlag3 { get; set; }
        public string Split3 { get; set; }
        public char Place3 { get; set; }
        public string Clock3 { get; set; }

        public char FinishFlag4 { get; set; }
        public string Split4 { get; set; }
        public char Place4 { get; set; }
        public string Clock4 { get; set; }

        public char FinishFlag5 { get; set; }
        public string Split5 { get; set; }
        public char Place5 { get; set; }
        public string Clock5 { get; set; }
        public char FinishFlag6 { get; set; }
        public string Split6 { get; set; }
        public char Place6 { get; set; }
        public string Clock6 { get; set; }

        public char FinishFlag7 { get; set; }
        public string Split7 { get; set; }
        public char Place7 { get; set; }
        public string Clock7 { get; set; }

        public char FinishFlag8 { get; set; }
        public string Split8 { get; set; }
        public char Place8 { get; set; }
        public string Clock8 { get; set; }

        public override char[] ParseToSbData()
        {
            SetSbData();
            InsertCharData(ClockMinutesTens, 2);
            InsertCharData(ClockMinutesOnes, 3);
            InsertCharData(ClockSecondTens, 4);
            InsertCharData(ClockSecondOnes, 5);
            InsertCharData(ClockTenthsSecond, 6);

            // Lane n starts at 7 + 11(n-1): flag, split right-aligned in two chars, place, then
            // clock right-aligned in seven chars. Lane 8 ends at 94, and a three-char split keeps
            // only its last two.
            InsertCharData(FinishFlag1, 7);
            InsertDataFromEndToStart(Split1, 8, 9);
            InsertCharData(Place1, 10);
            InsertDataFromEndToStart(Clock1, 11, 17);

            InsertCharData(FinishFlag2, 18);
            InsertDataFromEndToStart(Split2, 19, 20);
            InsertCharData(Place2, 21);
            InsertDataFromEndToStart(Clock2, 22, 28);

            InsertCharData(FinishFlag3, 29);
            InsertDataFromEndToStart(Split3, 30, 31);
            InsertCharData(Place3, 32);
            InsertDataFromEndToStart(Clock3, 33, 39);

            InsertCharData(FinishFlag4, 40);
            InsertDataFromEndToStart(Split4, 41, 42);
            InsertCharData(Place4, 43);
            InsertDataFromEndToStart(Clock4, 44, 50);

            InsertCharData(FinishFlag5, 51);
            InsertDataFromEndToStart(Split5, 52, 53);
            InsertCharData(Place5, 54);
            InsertDataFromEndToStart(Clock5, 55, 61);

            InsertCharData(FinishFlag6, 62);
            InsertDataFromEndToStart(Split6, 63, 64);
            InsertCharData(Place6, 65);
            InsertDataFromEndToStart(Clock6, 66, 72);

            InsertCharData(FinishFlag7, 73);
            InsertDataFromEndToStart(Split7, 74, 75);
            InsertCharData(Place7, 76);
            InsertDataFromEndToStart(Clock7, 77, 83);

            InsertCharData(FinishFlag8, 84);
            InsertDataFromEndToStart(Split8, 85, 86);
            InsertCharData(Place8, 87);
            InsertDataFromEndToStart(Clock8, 88, 94);
            InsertCharData(ClockMode, 117);
            return _sbdata;
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy with every field unchanged. The clone shares the
        /// same _sbdata array, so ParseToSbData on either object writes into one buffer.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            return (SwimmingDetail)MemberwiseClone();
        }
    }
}
