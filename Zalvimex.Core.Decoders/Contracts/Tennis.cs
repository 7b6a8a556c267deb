/*
 * Tennis turns its player, set, tie-break and clock fields into the 150-character record inherited
 * from Sport. ParseToSbData first fills the shared slots through SetSbData, then writes each
 * tennis field at a fixed position in slots 2-97 and returns the buffer. SwapTeamInformation
 * builds a MemberwiseClone with every top/bottom pair exchanged, which can then be parsed the same
 * way. Because MemberwiseClone copies the _sbdata reference, the original and its swapped clone
 * write into one shared char array.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    /// <summary>
    /// Tennis scoreboard with top and bottom players; SwapTeamInformation mirrors them.
    /// </summary>
    public class Tennis : Sport
    {
        /// <summary>
        /// Hours take slots 2-3 and push the inherited minute fields to 4-5, so ParseToSbData does
        /// not call SetClock; clock status, mode and play clock status are never written, and slots
        /// 116-118 keep the spaces set by the constructor.
        /// </summary>
        public char ClockHourTens { get; set; }
        public char ClockHourOnes { get; set; }

        /// <summary>
        /// Hour tens is put before hour ones here, as ParseToSbData writes tens at slot 2 and
        /// ones at slot 3.
        /// </summary>
        public override string Clock => $"{ClockHourTens}" +
                                               $"{ClockHourOnes}" +
                                               $"{':'}" +
                                               $"{ClockMinutesTens}" +
                                               $"{ClockMinutesOnes}";

        public char Set { get; set; }
        /// <summary>
        /// Points are written right-aligned into two slots each, so "0" becomes " 0", and a longer
        /// string keeps only its last two characters.
        /// </summary>
        public string TopPoints { get; set; }
        public string BottomPoints { get; set; }

        /// <summary>
        /// Each set score is a single character with its own slot: the top player's sets go to
        /// 11-15 and the bottom player's to 18-22.
        /// </summary>
        public char TopSet1 { get; set; }
        public char TopSet2 { get; set; }
        public char TopSet3 { get; set; }
        public char TopSet4 { get; set; }
        public char TopSet5 { get; set; }
   
        /// <summary>
        /// The serve flags sit between the two rows of set scores, at slots 16 and 17, and they are
        /// swapped together with the points.
        /// </summary>
        public char TopServe { get; set; }
        public char BottomServe { get; set; }

        public char BottomSet1 { get; set; }
        public char BottomSet2 { get; set; }
        public char BottomSet3 { get; set; }
        public char BottomSet4 { get; set; }
        public char BottomSet5 { get; set; }
        public char Court { get; set; }
        public char GameNumber1 { get; set; }
        public string TopTeamScore { get; set; }
        public string BottomTeamScore { get; set; }
        /// <summary>
        /// IsDeuce goes to slot 29 and Advantage to slot 30; only the values 'T' and 'B' of
        /// Advantage are flipped when the sides are swapped.
        /// </summary>
        public char IsDeuce { get; set; }
        public char Advantage { get; set; }
        public string TopPlayerName { get; set; }
        public string BottomPlayerName { get; set; }
        public string TopTeamName { get; set; }
        public string BottomTeamName { get; set; }
        public char IsTieBreak { get; set; }
        /// <summary>
        /// The ten tie-break strings fill slots 64-83 in pairs of two slots, top before bottom for
        /// each set, and each is right-aligned like the points.
        /// </summary>
        public string Set1TopTieBreak { get; set; }
        public string Set1BottomTieBreak { get; set; }
        public string Set2TopTieBreak { get; set; }
        public string Set2BottomTieBreak { get; set; }
        public string Set3TopTieBreak { get; set; }
        public string Set3BottomTieBreak { get; set; }
        public string Set4TopTieBreak { get; set; }
        public string Set4BottomTieBreak { get; set; }
        public string Set5TopTieBreak { get; set; }
        public string Set5BottomTieBreak { get; set; }
        public char IsSet3 { get; set; }
        /// <summary>
        /// GameNumber (slot 85) and GameNumber1 (slot 24) are written separately, and the swap
        /// copies both unchanged.
        /// </summary>
        public char GameNumber { get; set; }
       
        /// <summary>
        /// The second row of set scores, top at 86-90 and bottom at 91-95, is swapped pairwise in
        /// the same way as the first row.
        /// </summary>
        public char SecondTopSet1 { get; set; }
        public char SecondTopSet2 { get; set; }
        public char SecondTopSet3 { get; set; }
        public char SecondTopSet4 { get; set; }
        public char SecondTopSet5 { get; set; }

        public char SecondBottomSet1 { get; set; }
        public char SecondBottomSet2 { get; set; }
        public char SecondBottomSet3 { get; set; }
        public char SecondBottomSet4 { get; set; }
        public char SecondBottomSet5 { get; set; }

        /// <summary>
        /// PacketTwittle is neither swapped nor used by the clock.
        /// </summary>
        public char PacketTwittle { get; set; }



        /// <summary>
        /// Slot 96 is never written and stays a space; PacketTwittle goes to 97.
        /// </summary>
        public override char[] ParseToSbData()
        {
            // SetSbData writes only slots 0-1 and 131-149, so no tennis field below overlaps it.
            // Slots 98-130 are never touched and keep whatever the buffer already holds.
            SetSbData();
            InsertCharData(ClockHourTens, 2);
            InsertCharData(ClockHourOnes, 3);
            InsertCharData(ClockMinutesTens, 4);
            InsertCharData(ClockMinutesOnes, 5);
            InsertCharData(Set, 6);
            // For example, TopPoints "5" with BottomPoints null gives " 5" in slots 7-8 and two
            // spaces in slots 9-10.
            InsertDataFromEndToStart(TopPoints, 7, 8);
            InsertDataFromEndToStart(BottomPoints, 9, 10);
            InsertCharData(TopSet1, 11);
            InsertCharData(TopSet2, 12);
            InsertCharData(TopSet3, 13);
            InsertCharData(TopSet4, 14);
            InsertCharData(TopSet5, 15);
            InsertCharData(TopServe, 16);
            InsertCharData(BottomServe, 17);
            InsertCharData(BottomSet1, 18);
            InsertCharData(BottomSet2, 19);
            InsertCharData(BottomSet3, 20);
            InsertCharData(BottomSet4, 21);
            InsertCharData(BottomSet5, 22);
            InsertCharData(Court, 23);
            InsertCharData(GameNumber1, 24);
            // Team scores use the same two-slot right alignment as the points: "123" is stored as
            // "23".
            InsertDataFromEndToStart(TopTeamScore, 25, 26);
            InsertDataFromEndToStart(BottomTeamScore, 27, 28);
            InsertCharData(IsDeuce, 29);
            InsertCharData(Advantage, 30);
            // Names and team names are left-aligned and cut to eight characters, unlike the
            // right-aligned score fields.
            InsertData(TopPlayerName, 31, 38);
            InsertData(BottomPlayerName, 39, 46);
            InsertData(TopTeamName, 47, 54);
            InsertData(BottomTeamName, 55, 62);
            InsertCharData(IsTieBreak, 63);
            InsertDataFromEndToStart(Set1TopTieBreak, 64, 65);
            InsertDataFromEndToStart(Set1BottomTieBreak, 66, 67);
            InsertDataFromEndToStart(Set2TopTieBreak, 68, 69);
            InsertDataFromEndToStart(Set2BottomTieBreak, 70, 71);
            InsertDataFromEndToStart(Set3TopTieBreak, 72, 73);
            InsertDataFromEndToStart(Set3BottomTieBreak, 74, 75);
            InsertDataFromEndToStart(Set4TopTieBreak, 76, 77);
            InsertDataFromEndToStart(Set4BottomTieBreak, 78, 79);
            InsertDataFromEndToStart(Set5TopTieBreak, 80, 81);
            InsertDataFromEndToStart(Set5BottomTieBreak, 82, 83);
            InsertCharData(IsSet3, 84);
            InsertCharData(GameNumber, 85);
            InsertCharData(SecondTopSet1, 86);
            InsertCharData(SecondTopSet2, 87);
            InsertCharData(SecondTopSet3, 88);
            InsertCharData(SecondTopSet4, 89);
            InsertCharData(SecondTopSet5, 90);
            InsertCharData(SecondBottomSet1, 91);
            InsertCharData(SecondBottomSet2, 92);
            InsertCharData(SecondBottomSet3, 93);
            InsertCharData(SecondBottomSet4, 94);
            InsertCharData(SecondBottomSet5, 95);

            InsertCharData(PacketTwittle, 97);
            // This returns the instance's own array rather than a copy, so a later call on this
            // object or on a clone that shares the array changes what the caller holds.
            return _sbdata;
        }

        public override Sport SwapTeamInformation()
        {
            // The clone keeps every unswapped value, including Set, Court, clock and game numbers,
            // as they are.
            var diff = (Tennis)MemberwiseClone();

            // Each pair is read from this instance and written to the clone, so no temporary is
            // needed.
            diff.BottomPoints= TopPoints;
            diff.TopPoints = BottomPoints;

            diff.BottomSet1 = TopSet1;
            diff.TopSet1 = BottomSet1;

            diff.BottomSet2 = TopSet2;
            diff.TopSet2 = BottomSet2;

            diff.BottomSet3 = TopSet3;
            diff.TopSet3 = BottomSet3;

            diff.BottomSet4 = TopSet4;
            diff.TopSet4 = BottomSet4;

            diff.BottomSet5 = TopSet5;
            diff.TopSet5 = BottomSet5;

            diff.TopServe = BottomServe;
            diff.BottomServe = TopServe;
            diff.BottomTeamScore = TopTeamScore;
            diff.TopTeamScore = BottomTeamScore;
            // After the swap, the clone's record carries the former bottom player's name in slots
            // 31-38 and the former top player's in slots 39-46.
            diff.BottomPlayerName = TopPlayerName;
            diff.TopPlayerName = BottomPlayerName;
            diff.BottomTeamName = TopTeamName;
            diff.TopTeamName = BottomTeamName;

            diff.Set1BottomTieBreak = Set1TopTieBreak;
            diff.Set1TopTieBreak = Set1BottomTieBreak;

            diff.Set2BottomTieBreak = Set2TopTieBreak;
            diff.Set2TopTieBreak = Set2BottomTieBreak;

            diff.Set3BottomTieBreak = Set3TopTieBreak;
            diff.Set3TopTieBreak = Set3BottomTieBreak;

            diff.Set4BottomTieBreak = Set4TopTieBreak;
            diff.Set4TopTieBreak = Set4BottomTieBreak;

            diff.Set5BottomTieBreak = Set5TopTieBreak;
            diff.Set5TopTieBreak = Set5BottomTieBreak;

            diff.SecondBottomSet1 = SecondTopSet1;
            diff.SecondTopSet1 = SecondBottomSet1;

            diff.SecondBottomSet2 = SecondTopSet2;
            diff.SecondTopSet2 = SecondBottomSet2;

            diff.SecondBottomSet3 = SecondTopSet3;
            diff.SecondTopSet3 = SecondBottomSet3;

            diff.SecondBottomSet4 = SecondTopSet4;
            diff.SecondTopSet4 = SecondBottomSet4;

            diff.SecondBottomSet5 = SecondTopSet5;
            diff.SecondTopSet5 = SecondBottomSet5;

            // Advantage flips between 'T' and 'B'; any other value, such as a blank, is kept as
            // is.
            if (Advantage == 'T')
            {
                diff.Advantage = 'B';
            }
            else if (Advantage == 'B')
            {
                diff.Advantage = 'T';
            }
            // The original instance is left unchanged; only the clone holds the swapped values,
            // apart from the shared _sbdata buffer.
            return diff;
        }
    }
}
