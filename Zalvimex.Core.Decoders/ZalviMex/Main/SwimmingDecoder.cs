/*
 * Maps a ZalviMex swimming packet onto SportType after turning its bytes into characters. Three
 * status characters sit at 116 to 118, the main clock at 2 to 6, and eight lane blocks of eleven
 * characters follow from index 7.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
    public class SwimmingDecoder : ZalviMexDecoderBase<SwimmingDetail>, IDecoder
    {
        public SwimmingDecoder()
        {
           
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Swimming;

            var data = Util.Bytes2Chars(packet);
            // Index 118 is the highest one read, so the character array must hold at least 119
            // entries or this line throws.
            SportType.InternalClockStatus = data[116];
            SportType.ClockMode = data[117];
            SportType.PlayClockStatusInternal = data[118];
            SportType.ClockMinutesTens = data[2];
            SportType.ClockMinutesOnes = data[3];
            SportType.ClockSecondTens = data[4];
            SportType.ClockSecondOnes = data[5];
            SportType.ClockTenthsSecond = data[6];
            // Lane n starts at 7 + 11 × (n - 1) and holds a finish flag, two split characters, a
            // place character, then seven clock characters; lane 8 starts at 84 and ends at 94.
            SportType.FinishFlag1 = data[7];
            SportType.Split1 = $"{data[8]}{data[9]}";
            SportType.Place1 = data[10];
            // The seven clock characters end at 17, just before lane 2's flag at 18.
            SportType.Clock1 = GetStringValue(data, 11, 7);
            SportType.FinishFlag2 = data[18];
            SportType.Split2 = $"{data[19]}{data[20]}";
            SportType.Place2 = data[21];
            SportType.Clock2 = GetStringValue(data, 22, 7);
            SportType.FinishFlag3 = data[29];
            SportType.Split3 = $"{data[30]}{data[31]}";
            SportType.Place3 = data[32];
            SportType.Clock3 = GetStringValue(data, 33, 7);
            SportType.FinishFlag4 = data[40];
            SportType.Split4 = $"{data[41]}{data[42]}";
            SportType.Place4 = data[43];
            SportType.Clock4 = GetStringValue(data, 44, 7);
            SportType.FinishFlag5 = data[51];
            SportType.Split5 = $"{data[52]}{data[53]}";
            SportType.Place5 = data[54];
            SportType.Clock5 = GetStringValue(data, 55, 7);
            SportType.FinishFlag6 = data[62];
            SportType.Split6 = $"{data[63]}{data[64]}";
            SportType.Place6 = data[65];
            SportType.Clock6 = GetStringValue(data, 66, 7);
            SportType.FinishFlag7 = data[73];
            SportType.Split7 = $"{data[74]}{data[75]}";
            SportType.Place7 = data[76];
            SportType.Clock7 = GetStringValue(data, 77, 7);
            SportType.FinishFlag8 = data[84];
            SportType.Split8 = $"{data[85]}{data[86]}";
            SportType.Place8 = data[87];
            SportType.Clock8 = GetStringValue(data, 88, 7);
            return SportType;
        }
    }
}
