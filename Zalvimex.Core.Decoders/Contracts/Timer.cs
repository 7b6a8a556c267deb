/*
 * Holds the timing display values for one scoreboard feed and writes them into a scoreboard data
 * buffer in one of three layouts, chosen by ParseType at construction. ParseToSbData runs the
 * inherited setup and then dispatches to one private layout method. The two single-clock layouts
 * write the Clock string plus the clock status, while the Lanes layout writes eight lane blocks
 * from the per-lane properties. Clock's own format depends on ParseType, so each format and the
 * span it is written into are sized to match.
 */
using System;

namespace Zalvimex.Core.Decoders.Contracts
{
    public class Timer : Sport
    {
        /// <summary>
        /// Readonly and assigned only in the constructor, so an instance keeps one layout for its
        /// whole life; the MemberwiseClone in SwapTeamInformation carries it over to the copy
        /// unchanged.
        /// </summary>
        public readonly SbdataParseType ParseType;

        /// <summary>
        /// These three digits feed only the Clock property: ClockSecondHundreds and
        /// ClockMilliseconds appear only in the OnlySecondsClock format, while ClockHundredths
        /// appears in both formats.
        /// </summary>
        public char ClockSecondHundreds { get; set; }
        public char ClockMilliseconds { get; set; }
        public char ClockHundredths { get; set; }

        public override string Clock
        {
            get
            {
                // Any ParseType without a case here, Lanes included, yields an empty string.
                switch (ParseType)
                {
                    case SbdataParseType.FullClock:
                        // Eight characters, e.g. digits 0,3,4,5,7,2 give "03:45.72", which matches
                        // the eight-position span 2 to 9 that ParseToSbdataSingle writes it into.
                        return $"{ClockMinutesTens}{ClockMinutesOnes}:{ClockSecondTens}{ClockSecondOnes}.{ClockTenthsSecond}{ClockHundredths}";
                    case SbdataParseType.OnlySecondsClock:
                        // Seven characters with no minutes, e.g. digits 1,2,3,4,5,6 give
                        // "123.456", which matches the seven-position span 2 to 8 used by
                        // ParseToSbdataTiming.
                        return $"{ClockSecondHundreds}{ClockSecondTens}{ClockSecondOnes}.{ClockTenthsSecond}{ClockHundredths}{ClockMilliseconds}";
                }
                return string.Empty;
            }
        }
        /// <summary>
        /// Per-lane values are read only by the Lanes layout; each lane fills a 13-position block
        /// made of status (1 position), id (3) and clock (9).
        /// </summary>
        public char Lane1ClockStatus { get; set; }
        public string Lane1Id { get; set; }
        public string Lane1Clock { get; set; }
        public char Lane2ClockStatus { get; set; }
        public string Lane2Id { get; set; }
        public string Lane2Clock { get; set; }
        public char Lane3ClockStatus { get; set; }
        public string Lane3Id { get; set; }
        public string Lane3Clock { get; set; }
        public char Lane4ClockStatus { get; set; }
        public string Lane4Id { get; set; }
        public string Lane4Clock { get; set; }
        public char Lane5ClockStatus { get; set; }
        public string Lane5Id { get; set; }
        public string Lane5Clock { get; set; }
        public char Lane6ClockStatus { get; set; }
        public string Lane6Id { get; set; }
        public string Lane6Clock { get; set; }
        public char Lane7ClockStatus { get; set; }
        public string Lane7Id { get; set; }
        public string Lane7Clock { get; set; }
        public char Lane8ClockStatus { get; set; }
        public string Lane8Id { get; set; }
        public string Lane8Clock { get; set; }

        public Timer(SbdataParseType type)
        {
            this.ParseType = type;
        }

        /// <summary>
        /// Parse Data that will be sent to scoreboards
        /// </summary>
        /// <returns>Data in a char Array</returns>
        public override char[] ParseToSbData()
        {
            // Setup runs before any insert. For a ParseType that no case below matches, the buffer
            // is returned with only what setup left in it.
            this.SetSbData();

            switch (this.ParseType)
            {
                case SbdataParseType.Lanes:
                    this.ParseToSbdataAlgeTimer();
                    break;
                case SbdataParseType.FullClock:
                    this.ParseToSbdataSingle();
                    break;
                case SbdataParseType.OnlySecondsClock:
                    this.ParseToSbdataTiming();
                    break;
            }

            return this._sbdata;
        }

        private void ParseToSbdataTiming()
        {
            this.InsertDataFromEndToStart(this.Clock, 2, 8);
            // The status goes to 116, well past the clock span, so the two values never share a
            // position.
            this.InsertCharData(this.ClockStatus, 116);
        }

        private void ParseToSbdataSingle()
        {
            this.InsertDataFromEndToStart(this.Clock, 2, 9);
            this.InsertCharData(this.ClockStatus, 116);
        }

        /// <summary>
        /// Lane n starts at 2 + 13·(n−1): lane 1 starts at 2 and lane 8 at 93, whose clock ends at
        /// 105. ClockStatus is not written in this layout, unlike in the two clock layouts.
        /// </summary>
        private void ParseToSbdataAlgeTimer()
        {
            //  Lane 1
            this.InsertCharData(this.Lane1ClockStatus, 2);
            this.InsertDataFromEndToStart(this.Lane1Id, 3, 5);
            this.InsertDataFromEndToStart(this.Lane1Clock, 6, 14);

            //  Lane 2
            this.InsertCharData(this.Lane2ClockStatus, 15);
            this.InsertDataFromEndToStart(this.Lane2Id, 16, 18);
            this.InsertDataFromEndToStart(this.Lane2Clock, 19, 27);

            //  Lane 3
            this.InsertCharData(this.Lane3ClockStatus, 28);
            this.InsertDataFromEndToStart(this.Lane3Id, 29, 31);
            this.InsertDataFromEndToStart(this.Lane3Clock, 32, 40);

            //  Lane 4
            this.InsertCharData(this.Lane4ClockStatus, 41);
            this.InsertDataFromEndToStart(this.Lane4Id, 42, 44);
            this.InsertDataFromEndToStart(this.Lane4Clock, 45, 53);

            //  Lane 5
            this.InsertCharData(this.Lane5ClockStatus, 54);
            this.InsertDataFromEndToStart(this.Lane5Id, 55, 57);
            this.InsertDataFromEndToStart(this.Lane5Clock, 58, 66);

            //  Lane 6
            this.InsertCharData(this.Lane6ClockStatus, 67);
            this.InsertDataFromEndToStart(this.Lane6Id, 68, 70);
            this.InsertDataFromEndToStart(this.Lane6Clock, 71, 79);

            //  Lane 7
            this.InsertCharData(this.Lane7ClockStatus, 80);
            this.InsertDataFromEndToStart(this.Lane7Id, 81, 83);
            this.InsertDataFromEndToStart(this.Lane7Clock, 84, 92);

            //  Lane 8
            this.InsertCharData(this.Lane8ClockStatus, 93);
            this.InsertDataFromEndToStart(this.Lane8Id, 94, 96);
            this.InsertDataFromEndToStart(this.Lane8Clock, 97, 105);
        }

        public override Sport SwapTeamInformation()
        {
            // This is a shallow copy with nothing exchanged, so the copy keeps ParseType and every
            // lane value exactly as the original has them.
            return (Timer)this.MemberwiseClone();
        }
    }
}
