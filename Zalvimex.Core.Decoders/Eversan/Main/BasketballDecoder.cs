/*
 * Decodes two basketball packet types into SportType. Types 1 and 18 carry the clock, score,
 * fouls, period, possession and bonus through the base helpers. Type 2 carries only the shot
 * clock, at bytes 11 and 12.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Eversan.Common;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
  public class BasketballDecoder : EversanBasketballDecoderBase, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Basketball;
      switch (packet[0])
      {
        case 1:
        case 18:
        {
          SetClockBasketballAndFootball(packet);
          SetScores(packet);
          SetFouls(packet);
          SetPeriodAndPossession(packet);
          SetBonuses(packet);
        }
          break;
        // Type 2 updates only the shot clock, leaving every other field as the last type 1 or 18
        // packet set it.
        case 2:
          SportType.ShotClockSecondTens = EversanAscii(packet[11]);
          SportType.ShotClockSecondOnes = EversanAscii(packet[12]);
          break;
      }
      return SportType;
    }
  }
}
