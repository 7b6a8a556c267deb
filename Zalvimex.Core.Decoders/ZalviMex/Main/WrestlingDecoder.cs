/*
 * Maps a ZalviMex wrestling packet, converted to characters, onto SportType. It reads clock and
 * status characters, match number and score digits, a 3-character weight class, advantage time and
 * flags, period, horn and two 8-character team names.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
    public class WrestlingDecoder : ZalviMexDecoderBase<Wrestling>, IDecoder
    {
        public WrestlingDecoder()
        {
           
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Wrestling;
            var data = Util.Bytes2Chars(packet);
            
            // The status characters at 116 to 118 are read before the rest; 118 is the highest
            // index, so the array needs at least 119 entries.
            SportType.InternalClockStatus = data[116];
            SportType.ClockMode = data[117];
            SportType.PlayClockStatusInternal = data[118];
            SportType.ClockMinutesTens = data[2];
            SportType.ClockMinutesOnes = data[3];
            SportType.ClockSecondTens = data[4];
            SportType.ClockSecondOnes = data[5];
            SportType.ClockTenthsSecond = data[6];
            SportType.HomeMatchHundreds = data[8];
            SportType.HomeMatchTens = data[9];
            SportType.HomeMatchOnes = data[10];
            SportType.HomeScoreTens = data[11];
            SportType.HomeScoreOnes = data[12];
            SportType.HomeMatchScoreTens = data[13];
            SportType.HomeMatchScoreOnes = data[14];
            SportType.GuestScoreTens = data[15];
            SportType.GuestScoreOnes = data[16];
            SportType.GuestMatchScoreTens = data[17];
            SportType.GuestMatchScoreOnes = data[18];
            SportType.WeightClass = GetStringValue(data, 19, 3);
            // Advantage time has one minutes digit at 22 and seconds at 23 and 24; indices 27 and
            // 28 are not read.
            SportType.AdvantageTimeMinutesOnes = data[22];
            SportType.AdvantageTimeSecondTens = data[23];
            SportType.AdvantageTimeSecondOnes = data[24];
            SportType.AdvantageHome = data[25];
            SportType.AdvantageGuest = data[26];
            SportType.Period = data[29];
            SportType.Horn = data[30];
            SportType.HomeTeamName = GetStringValue(data, 31, 8);
            SportType.GuestTeamName = GetStringValue(data, 39, 8);

            return SportType;
        }
    }
}
