/*
 * SwimmingRows holds three result rows labelled A, B and C, each with lane, swimmer name, team,
 * time and place text. Setting RowType numbers the rows. ParseToSbData writes the shared header,
 * an eight-character clock in 2-9, then the rows right-aligned in 32-character blocks at 10, 42
 * and 74.
 */
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Contracts
{
    public class SwimmingRows : Sport
    {
        private SwimmingRowType _rowType;
        /// <summary>
        /// Row numbers are set only by this setter, so they stay 0 until RowType is assigned.
        /// Row4To6 gives offset 3 and numbers 4, 5, 6; unlisted values fall back to 1, 2, 3.
        /// </summary>
        public SwimmingRowType RowType
        {
            get => _rowType;
            set
            {
                _rowType = value;
                var result = 0;

                switch (_rowType)
                {
                    case SwimmingRowType.Row1To3:
                        result = 0;
                        break;

                    case SwimmingRowType.Row4To6:
                        result = 3;
                        break;

                    case SwimmingRowType.Row7To9:
                        result = 6;
                        break;

                    default:
                        result = 0;
                        break;
                }

                RowANumber = result + 1;
                RowBNumber = result + 2;
                RowCNumber = result + 3;
            }
        }

        public int RowANumber { get; set; }
        public int RowBNumber { get; set; }
        public int RowCNumber { get; set; }

        public char ClockHundreths { get; set; }

        /// <summary>
        /// Same format as SwimmingEvent.Clock: '1','2','3','4','5','6' gives "12:34.56".
        /// </summary>
        public override string Clock => $"{ClockMinutesTens}" +
                                               $"{ClockMinutesOnes}" +
                                               $"{(ClockMinutesOnes != ' ' ? ':' : ' ')}" +
                                               $"{ClockSecondTens}" +
                                               $"{ClockSecondOnes}" +
                                               $"{'.'}" +
                                               $"{ClockTenthsSecond}" +
                                               $"{ClockHundreths}";

        public string RowALane { get; set; }
        public string RowASwimmerName { get; set; }
        public string RowATeamName { get; set; }
        public string RowAClock { get; set; }
        public string RowAPlace { get; set; }

        public string RowBLane { get; set; }
        public string RowBSwimmerName { get; set; }
        public string RowBTeamName { get; set; }
        public string RowBClock { get; set; }
        public string RowBPlace { get; set; }

        public string RowCLane { get; set; }
        public string RowCSwimmerName { get; set; }
        public string RowCTeamName { get; set; }
        public string RowCClock { get; set; }
        public string RowCPlace { get; set; }
        
        
        public override char[] ParseToSbData()
        {
            SetSbData();
            InsertDataFromEndToStart(Clock, 2, 9);
            // Each block holds lane (2 chars), name (16), team (4), time (8) and place (2). Text
            // longer than its field keeps only its last characters, so a 20-char name loses its
            // first four.
            InsertDataFromEndToStart(RowALane, 10, 11);
            InsertDataFromEndToStart(RowASwimmerName, 12, 27);
            InsertDataFromEndToStart(RowATeamName, 28, 31);
            InsertDataFromEndToStart(RowAClock, 32, 39);
            InsertDataFromEndToStart(RowAPlace, 40, 41);
            InsertDataFromEndToStart(RowBLane, 42, 43);
            InsertDataFromEndToStart(RowBSwimmerName, 44, 59);
            InsertDataFromEndToStart(RowBTeamName, 60, 63);
            InsertDataFromEndToStart(RowBClock, 64, 71);
            InsertDataFromEndToStart(RowBPlace, 72, 73);
            InsertDataFromEndToStart(RowCLane, 74, 75);
            InsertDataFromEndToStart(RowCSwimmerName, 76, 91);
            InsertDataFromEndToStart(RowCTeamName, 92, 95);
            InsertDataFromEndToStart(RowCClock, 96, 103);
            InsertDataFromEndToStart(RowCPlace, 104, 105);
            return _sbdata;
        }

        /// <summary>
        /// Shallow copy; the clone shares the same _sbdata array with this object.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            return (SwimmingRows)MemberwiseClone();
        }
    }
}
