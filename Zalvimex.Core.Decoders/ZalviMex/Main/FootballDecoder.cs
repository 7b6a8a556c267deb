/*
 * Fills a Football object from fixed character positions of a packet, after the base class has set
 * the game clock. Single-digit values are copied as chars, yardage fields as four-character
 * strings, and first downs and quarter scores as two-character pairs. The SportType instance is
 * reused and returned on every call.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class FootballDecoder : ZalviMexDecoderBase<Football>, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Football;
      var football = Util.Bytes2Chars(packet);
      SetClock(football);
      // Positions 6 and 7 are not read; the play clock digits follow at 8 and 9.
      SportType.PlayClockTens = football[8];
      SportType.PlayClockOnes = football[9];
      SportType.Flag = football[10];
      SportType.HomeScoreTens = football[11];
      SportType.HomeScoreOnes = football[12];
      SportType.Horn = football[13];
      SportType.GuestScoreTens = football[14];
      SportType.GuestScoreOnes = football[15];
      SportType.HomePossession = football[16];
      SportType.GuestPossession = football[17];
      SportType.HomeTimeouts = football[18];
      SportType.GuestTimeouts = football[19];
      SportType.Down = football[20];
      SportType.ToGoTens = football[21];
      SportType.ToGoOnes = football[22];
      SportType.BallOnTens = football[23];
      SportType.BallOnOnes = football[24];
      SportType.Quarter = football[25];
      // Eight-character names: home at 26–33, guest at 34–41.
      SportType.HomeTeamName = GetStringValue(football, 26, 8);
      SportType.GuestTeamName = GetStringValue(football, 34, 8);
      // Six four-character yardage fields run back to back from 42 to 65, home first, then
      // visitor.
      SportType.HomeYardsRushing = GetStringValue(football, 42, 4);
      SportType.HomeYardsPassing = GetStringValue(football, 46, 4);
      SportType.HomeTotalYards = GetStringValue(football, 50, 4);
      SportType.VisitorYardsRushing = GetStringValue(football, 54, 4);
      SportType.VisitorYardsPassing = GetStringValue(football, 58, 4);
      SportType.VisitorTotalYards = GetStringValue(football, 62, 4);
      // Each pair joins two chars, for example '0' and '7' give "07"; first downs use 66–69 and
      // quarter scores use 70–85.
      SportType.HomeTotalFirstDowns = $"{football[66]}{football[67]}";
      SportType.VisitorTotalFirstDowns = $"{football[68]}{football[69]}";
      SportType.HomeScoreQuarter1 = $"{football[70]}{football[71]}";
      SportType.HomeScoreQuarter2 = $"{football[72]}{football[73]}";
      SportType.HomeScoreQuarter3 = $"{football[74]}{football[75]}";
      SportType.HomeScoreQuarter4 = $"{football[76]}{football[77]}";
      SportType.VisitorScoreQuarter1 = $"{football[78]}{football[79]}";
      SportType.VisitorScoreQuarter2 = $"{football[80]}{football[81]}";
      SportType.VisitorScoreQuarter3 = $"{football[82]}{football[83]}";
      SportType.VisitorScoreQuarter4 = $"{football[84]}{football[85]}";
      return SportType;
    }
  }
}
