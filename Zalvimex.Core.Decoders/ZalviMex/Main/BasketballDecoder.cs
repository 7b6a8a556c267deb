/*
 * Fills a Basketball object from fixed character positions of a packet, after the base class has
 * set the clock. Most values are kept as single digit characters rather than combined numbers.
 * Each player's number and points are two-character strings made by joining two adjacent chars,
 * while that player's foul count is one char. The player fields are not contiguous: home players
 * 1–2 sit at 47–56 and 3–5 at 67–81, and guest players 1–3 sit at 83–97 and 4–5 at 121–130.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class BasketballDecoder : ZalviMexDecoderBase<Basketball>, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Basketball;
      var basketball = Util.Bytes2Chars(packet);
      SetClock(basketball);
      // Sport fields start at position 6, after the code at 0–1 and the clock digits at 2–5.
      SportType.HomeDoubleBonus = basketball[6];
      SportType.GuestDoubleBonus = basketball[7];
      SportType.ShotClockSecondTens = basketball[8];
      SportType.ShotClockSecondOnes = basketball[9];
      // Scores are stored as three separate digit chars (hundreds, tens, ones) and are never
      // combined into a number here.
      SportType.HomeScoreHundreds = basketball[10];
      SportType.HomeScoreTens = basketball[11];
      SportType.HomeScoreOnes = basketball[12];
      SportType.GuestScoreHundreds = basketball[13];
      SportType.GuestScoreTens = basketball[14];
      SportType.GuestScoreOnes = basketball[15];
      SportType.HomePossession = basketball[16];
      SportType.GuestPossession = basketball[17];
      SportType.HomeTimeouts = basketball[18];
      SportType.GuestTimeouts = basketball[19];
      SportType.HomeBonus = basketball[20];
      SportType.GuestBonus = basketball[21];
      SportType.HomeFoulTens = basketball[22];
      SportType.HomeFoulOnes = basketball[23];
      SportType.GuestFoulTens = basketball[24];
      SportType.GuestFoulOnes = basketball[25];
      SportType.FoulPlayerTens = basketball[26];
      SportType.FoulPlayerOnes = basketball[27];
      SportType.FoulPlayerNumberOfFouls = basketball[28];
      SportType.Period = basketball[29];
      SportType.Horn = basketball[30];
      // Home name comes first here (31–38), then guest (39–46), which is the reverse of the
      // baseball layout.
      SportType.HomeTeamName = GetStringValue(basketball, 31, 8);
      SportType.GuestTeamName = GetStringValue(basketball, 39, 8);
      // Interpolating two chars joins them, so '1' and '4' give "14"; a space char stays in the
      // string, so " 4" is possible.
      SportType.HomePlayer1 = $"{basketball[47]}{basketball[48]}";
      SportType.HomePlayer1FoulNumber = basketball[49];
      SportType.HomePlayer1Points = $"{basketball[50]}{basketball[51]}";
      SportType.HomePlayer2 = $"{basketball[52]}{basketball[53]}";
      SportType.HomePlayer2FoulNumber = basketball[54];
      SportType.HomePlayer2Points = $"{basketball[55]}{basketball[56]}";
      // Only the even positions 60, 62, 64 and 66 are read; 57–59 and 61, 63 and 65 are skipped.
      SportType.HomeFullTimeouts = basketball[60];
      SportType.HomePartialTimeouts = basketball[62];
      SportType.GuestFullTimeouts = basketball[64];
      SportType.GuestPartialTimeouts = basketball[66];
      SportType.HomePlayer3 = $"{basketball[67]}{basketball[68]}";
      SportType.HomePlayer3FoulNumber = basketball[69];
      SportType.HomePlayer3Points = $"{basketball[70]}{basketball[71]}";
      SportType.HomePlayer4 = $"{basketball[72]}{basketball[73]}";
      SportType.HomePlayer4FoulNumber = basketball[74];
      SportType.HomePlayer4Points = $"{basketball[75]}{basketball[76]}";
      SportType.HomePlayer5 = $"{basketball[77]}{basketball[78]}";
      SportType.HomePlayer5FoulNumber = basketball[79];
      SportType.HomePlayer5Points = $"{basketball[80]}{basketball[81]}";
      SportType.HomeBottomCenter = basketball[82];
      SportType.GuestPlayer1 = $"{basketball[83]}{basketball[84]}";
      SportType.GuestPlayer1FoulNumber = basketball[85];
      SportType.GuestPlayer1Points = $"{basketball[86]}{basketball[87]}";
      SportType.GuestPlayer2 = $"{basketball[88]}{basketball[89]}";
      SportType.GuestPlayer2FoulNumber = basketball[90];
      SportType.GuestPlayer2Points = $"{basketball[91]}{basketball[92]}";
      SportType.GuestPlayer3 = $"{basketball[93]}{basketball[94]}";
      SportType.GuestPlayer3FoulNumber = basketball[95];
      SportType.GuestPlayer3Points = $"{basketball[96]}{basketball[97]}";
      // The timeout clock uses 112, 114 and 115; position 113 is skipped and there is no
      // minutes-tens field.
      SportType.TimeoutClockMinutesOnes = basketball[112];
      SportType.TimeoutClockSecondTens = basketball[114];
      SportType.TimeoutClockSecondOnes = basketball[115];
      // Guest players 4–5 come after the 116–118 clock status block that SetClock reads.
      SportType.GuestPlayer4 = $"{basketball[121]}{basketball[122]}";
      SportType.GuestPlayer4FoulNumber = basketball[123];
      SportType.GuestPlayer4Points = $"{basketball[124]}{basketball[125]}";
      SportType.GuestPlayer5 = $"{basketball[126]}{basketball[127]}";
      SportType.GuestPlayer5FoulNumber = basketball[128];
      SportType.GuestPlayer5Points = $"{basketball[129]}{basketball[130]}";
      return SportType;
    }
  }
}
