/*
 * Copies a ZalviMex tennis packet, turned into characters, onto SportType field by field. Single
 * characters hold clock digits, set games, serve marks and flags, while GetStringValue joins runs
 * for points, team scores, names and tie-breaks. Fields run back to back from index 2 to 95; 96 is
 * not read and the last field sits at 97, so the array needs at least 98 entries.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
    public class TennisDecoder : ZalviMexDecoderBase<Tennis>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Tennis;
            var data = Util.Bytes2Chars(packet);

            SportType.ClockHourTens = data[2];
            SportType.ClockHourOnes = data[3];
            SportType.ClockMinutesTens = data[4];
            SportType.ClockMinutesOnes = data[5];

            SportType.Set = data[6];
            // Points take two characters each: 7 to 8 for top and 9 to 10 for bottom.
            SportType.TopPoints = GetStringValue(data, 7, 2);
            SportType.BottomPoints = GetStringValue(data, 9, 2);
            // Top set games occupy 11 to 15 and bottom 18 to 22, with the two serve marks between
            // them at 16 and 17.
            SportType.TopSet1 = data[11];
            SportType.TopSet2 = data[12];
            SportType.TopSet3 = data[13];
            SportType.TopSet4 = data[14];
            SportType.TopSet5 = data[15];
            SportType.TopServe = data[16];
            SportType.BottomServe = data[17];
            SportType.BottomSet1 = data[18];
            SportType.BottomSet2 = data[19];
            SportType.BottomSet3 = data[20];
            SportType.BottomSet4 = data[21];
            SportType.BottomSet5 = data[22];
            SportType.Court = data[23];
            SportType.GameNumber1 = data[24];
            SportType.TopTeamScore = GetStringValue(data, 25, 2);
            SportType.BottomTeamScore = GetStringValue(data, 27, 2);
            SportType.IsDeuce = data[29];
            SportType.Advantage = data[30];
            // The four 8-character names sit back to back from 31 to 62, ending just before the
            // tie-break flag at 63.
            SportType.TopPlayerName = GetStringValue(data, 31, 8);
            SportType.BottomPlayerName = GetStringValue(data, 39, 8);
            SportType.TopTeamName = GetStringValue(data, 47, 8);
            SportType.BottomTeamName = GetStringValue(data, 55, 8);
            SportType.IsTieBreak = data[63];
            // Tie-break scores come as top then bottom pairs per set, two characters each: set n
            // top starts at 64 + 4 × (n - 1), so set 5 top is at 80.
            SportType.Set1TopTieBreak = GetStringValue(data, 64, 2);
            SportType.Set1BottomTieBreak = GetStringValue(data, 66, 2);
            SportType.Set2TopTieBreak = GetStringValue(data, 68, 2);
            SportType.Set2BottomTieBreak = GetStringValue(data, 70, 2);
            SportType.Set3TopTieBreak = GetStringValue(data, 72, 2);
            SportType.Set3BottomTieBreak = GetStringValue(data, 74, 2);
            SportType.Set4TopTieBreak = GetStringValue(data, 76, 2);
            SportType.Set4BottomTieBreak = GetStringValue(data, 78, 2);
            SportType.Set5TopTieBreak = GetStringValue(data, 80, 2);
            SportType.Set5BottomTieBreak = GetStringValue(data, 82, 2);

            SportType.IsSet3 = data[84];
            SportType.GameNumber = data[85];
            SportType.SecondTopSet1 = data[86];
            SportType.SecondTopSet2 = data[87];
            SportType.SecondTopSet3 = data[88];
            SportType.SecondTopSet4 = data[89];
            SportType.SecondTopSet5 = data[90];
            SportType.SecondBottomSet1 = data[91];
            SportType.SecondBottomSet2 = data[92];
            SportType.SecondBottomSet3 = data[93];
            SportType.SecondBottomSet4 = data[94];
            SportType.SecondBottomSet5 = data[95];
            SportType.PacketTwittle = data[97];

            return SportType;
        }
    }
}
