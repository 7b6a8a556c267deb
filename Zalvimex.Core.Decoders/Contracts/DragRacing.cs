/*
 * Holds one drag-racing pairing as a left lane and a right lane and turns it into a character
 * array for the scoreboard. ParseToSbData picks one of two layouts by IsDetailed. The timing
 * layout holds per-lane dial-in, reaction, split times and speeds, plus the result block. The
 * lineup layout holds category, round, car numbers, drivers, members, qualifying positions and
 * classes. SwapTeamInformation returns a shallow copy with every left/right pair exchanged.
 * CleanAllProperties blanks the race values on the same instance.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class DragRacing : Sport
    {
        /// <summary>
        /// Written at position 2 in both layouts, so it is the only value the two layouts share.
        /// </summary>
        public char ChannelNumber { get; set; }
        public string CategoryName { get; set; }
        public string Round { get; set; }
        public string LeftCarNumber { get; set; }
        public string LeftDriver { get; set; }
        public string LeftMember { get; set; }
        public string LeftQualPos { get; set; }
        public string RightCarNumber { get; set; }
        public string RightDriver { get; set; }
        public string RightMember { get; set; }
        public string RightQualPos { get; set; }
        public string LeftClass { get; set; }
        public string RightClass { get; set; }
        public string LeftDialIn { get; set; }
        public string LeftReactionTime { get; set; }
        public string Left60Feet { get; set; }
        public string Left330Feet { get; set; }
        public string Left660Feet { get; set; }
        public string Left660FeetMPH { get; set; }
        public string Left1000Feet { get; set; }
        public string LeftQuarterMile { get; set; }
        public string LeftQuarterMileMPH { get; set; }
        public string RightDialIn { get; set; }
        public string RightReactionTime { get; set; }
        public string Right60Feet { get; set; }
        public string Right330Feet { get; set; }
        public string Right660Feet { get; set; }
        public string Right660FeetMPH { get; set; }
        public string Right1000Feet { get; set; }
        public string RightQuarterMile { get; set; }
        public string RightQuarterMileMPH { get; set; }
        public string LeftFirst { get; set; }
        public string RightFirst { get; set; }
        /// <summary>
        /// Winner marker: SwapTeamInformation mirrors 'L' and 'R'; any other value, such as the
        /// space CleanAllProperties sets, passes through unchanged.
        /// </summary>
        public char Win { get; set; }
        public string Mov { get; set; }
        /// <summary>
        /// Selects which layout ParseToSbData writes; the other layout's fields are ignored on that
        /// call, and neither SwapTeamInformation nor CleanAllProperties changes this flag.
        /// </summary>
        public bool IsDetailed { get; set; }

        /// <summary>
        /// Calls SetSbData on every call before filling from the current properties; the array
        /// returned is the _sbdata field itself, so later calls write into what the caller holds
        /// unless SetSbData replaces it.
        /// </summary>
        public override char[] ParseToSbData()
        {
            this.SetSbData();

            if (IsDetailed)
            {
                // Timing layout: each lane takes nine values in the same order, left from 3 to 55
                // and right from 56 to 108. The dial-in slot is one position shorter than the
                // six-wide timing slots, 3–7 against 8–13.
                InsertCharData(ChannelNumber, 2);
                InsertData(LeftDialIn, 3, 7);
                InsertData(LeftReactionTime, 8, 13);
                InsertData(Left60Feet, 14, 19);
                InsertData(Left330Feet, 20, 25);
                InsertData(Left660Feet, 26, 31);
                InsertData(Left660FeetMPH, 32, 37);
                InsertData(Left1000Feet, 38, 43);
                InsertData(LeftQuarterMile, 44, 49);
                InsertData(LeftQuarterMileMPH, 50, 55);

                InsertData(RightDialIn, 56, 60);
                InsertData(RightReactionTime, 61, 66);
                InsertData(Right60Feet, 67, 72);
                InsertData(Right330Feet, 73, 78);
                InsertData(Right660Feet, 79, 84);
                InsertData(Right660FeetMPH, 85, 90);
                InsertData(Right1000Feet, 91, 96);
                InsertData(RightQuarterMile, 97, 102);
                InsertData(RightQuarterMileMPH, 103, 108);

                // The result block follows both lanes: left value at 109–114, the one-character
                // winner at 115, the margin at 116–121, then the right value ending at 127.
                InsertData(LeftFirst, 109, 114);
                InsertCharData(Win, 115);
                InsertData(Mov, 116, 121);
                InsertData(RightFirst, 122, 127);
            }
            else
            {
                // Lineup layout: positions 34–37, 66 and 71–74 are not written by this branch, so
                // they hold whatever SetSbData left there.
                InsertCharData(ChannelNumber, 2);
                InsertData(CategoryName, 3, 27);
                InsertData(Round, 28, 29);
                InsertData(LeftCarNumber, 30, 33);
                InsertData(LeftDriver, 38, 57);
                InsertData(LeftMember, 58, 63);
                InsertData(LeftQualPos, 64, 65);
                InsertData(RightCarNumber, 67, 70);
                InsertData(RightDriver, 75, 94);
                InsertData(RightMember, 95, 100);
                InsertData(RightQualPos, 101, 102);
                InsertData(LeftClass, 103, 108);
                InsertData(RightClass, 109, 114);
            }

            return this._sbdata;
        }

        /// <summary>
        /// Returns a MemberwiseClone with left and right exchanged. Each assignment reads from this
        /// and writes to the clone, so no temporary is needed and the original instance keeps its
        /// values. ChannelNumber, CategoryName, Round, Mov and IsDetailed are copied as they are.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            DragRacing sport = (DragRacing)this.MemberwiseClone();

            sport.GuestTeamName = this.HomeTeamName;
            sport.HomeTeamName = this.GuestTeamName;
            sport.RightDialIn = this.LeftDialIn;
            sport.LeftDialIn = this.RightDialIn;
            sport.RightReactionTime = this.LeftReactionTime;
            sport.LeftReactionTime = this.RightReactionTime;
            sport.Right60Feet = this.Left60Feet;
            sport.Left60Feet = this.Right60Feet;
            sport.Right330Feet = this.Left330Feet;
            sport.Left330Feet = this.Right330Feet;
            sport.Right660Feet = this.Left660Feet;
            sport.Left660Feet = this.Right660Feet;
            sport.Right660FeetMPH = this.Left660FeetMPH;
            sport.Left660FeetMPH = this.Right660FeetMPH;
            sport.Right1000Feet = this.Left1000Feet;
            sport.Left1000Feet = this.Right1000Feet;
            sport.RightQuarterMile = this.LeftQuarterMile;
            sport.LeftQuarterMile = this.RightQuarterMile;
            sport.RightQuarterMileMPH = this.LeftQuarterMileMPH;
            sport.LeftQuarterMileMPH = this.RightQuarterMileMPH;
            sport.RightFirst = this.LeftFirst;
            sport.LeftFirst = this.RightFirst;
            // Example: Win 'L' becomes 'R' in the copy and 'R' becomes 'L'; a space stays a space
            // because the clone already holds it.
            if (Win == 'L')
            {
                sport.Win = 'R';
            }
            else if (Win == 'R')
            {
                sport.Win = 'L';
            }

            sport.RightCarNumber = this.LeftCarNumber;
            sport.LeftCarNumber = this.RightCarNumber;
            sport.RightDriver = this.LeftDriver;
            sport.LeftDriver = this.RightDriver;
            sport.RightMember = this.LeftMember;
            sport.LeftMember = this.RightMember;
            sport.RightQualPos = this.LeftQualPos;
            sport.LeftQualPos = this.RightQualPos;
            sport.RightClass = this.LeftClass;
            sport.LeftClass = this.RightClass;


            return sport;
        }

        /// <summary>
        /// Empties every string property declared in this class and sets Win to a space.
        /// ChannelNumber, IsDetailed and the team names inherited from Sport keep their values.
        /// </summary>
        public void CleanAllProperties()
        {
            this.LeftDialIn = string.Empty;
            this.LeftReactionTime = string.Empty;
            this.Left60Feet = string.Empty;
            this.Left330Feet = string.Empty;
            this.Left660Feet = string.Empty;
            this.Left660FeetMPH = string.Empty;
            this.Left1000Feet = string.Empty;
            this.LeftQuarterMile = string.Empty;
            this.LeftQuarterMileMPH = string.Empty;
            this.RightDialIn = string.Empty;
            this.RightReactionTime = string.Empty;
            this.Right60Feet = string.Empty;
            this.Right330Feet = string.Empty;
            this.Right660Feet = string.Empty;
            this.Right660FeetMPH = string.Empty;
            this.Right1000Feet = string.Empty;
            this.RightQuarterMile = string.Empty;
            this.RightQuarterMileMPH = string.Empty;
            this.LeftFirst = string.Empty;
            this.Win = ' ';
            this.Mov = string.Empty;
            this.RightFirst = string.Empty;
            this.CategoryName = string.Empty;
            this.Round = string.Empty;
            this.LeftCarNumber = string.Empty;
            this.LeftDriver = string.Empty;
            this.LeftMember = string.Empty;
            this.LeftQualPos = string.Empty;
            this.LeftClass = string.Empty;
            this.RightCarNumber = string.Empty;
            this.RightDriver = string.Empty;
            this.RightMember = string.Empty;
            this.RightQualPos = string.Empty;
            this.RightClass = string.Empty;
        }
    }
}
