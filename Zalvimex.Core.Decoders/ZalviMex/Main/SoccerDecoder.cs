/*
 * Fills a Soccer object from fixed character positions of a packet, after the base class has set
 * the clock. Shots are copied as digit chars, while corner kicks, saves and penalties are
 * two-character strings. The SportType instance is reused and returned on every call.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class SoccerDecoder : ZalviMexDecoderBase<Soccer>, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Soccer;
      var soccer = Util.Bytes2Chars(packet);
      SetClock(soccer);

      SportType.HomeScoreTens = soccer[11];
      SportType.HomeScoreOnes = soccer[12];
      SportType.HomePossession = soccer[13];
      SportType.GuestScoreTens = soccer[14];
      SportType.GuestScoreOnes = soccer[15];
      SportType.GuestPossession = soccer[16];
      SportType.HomeShotTens = soccer[17];
      SportType.HomeShotOnes = soccer[18];

      // The two digits are not adjacent: the first char comes from 47, just past the names, and
      // the second from 19. Guest corner kicks use 48 and 22 in the same way.
      SportType.HomeCornerKicks = $"{soccer[47]}{soccer[19]}";
      SportType.GuestShotTens = soccer[20];
      SportType.GuestShotOnes = soccer[21];

      SportType.GuestCornerKicks = $"{soccer[48]}{soccer[22]}";
      SportType.HomeSaves = $"{soccer[23]}{soccer[24]}";
      SportType.GuestSaves = $"{soccer[25]}{soccer[26]}";
      
      SportType.HomeTimeouts = soccer[27];
      SportType.GuestTimeouts = soccer[28];
      
      SportType.Period = soccer[29];

      SportType.HomeTeamName = GetStringValue(soccer, 31, 8);
      SportType.GuestTeamName = GetStringValue(soccer, 39, 8);

      // Penalties are two-character pairs: home at 49–50, guest at 50–51 is not used; guest reads
      // 51–52.
      SportType.HomePenalties = $"{soccer[49]}{soccer[50]}";
      SportType.GuestPenalties = $"{soccer[51]}{soccer[52]}";

      return SportType;
    }


  }
}
