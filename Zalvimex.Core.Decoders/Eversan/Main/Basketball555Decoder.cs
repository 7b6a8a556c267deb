/*
 * Type 129 packets get the base layout for clock, score, fouls, period, possession and bonus, plus
 * the shot clock at bytes 25 and 26. Other type bytes leave SportType as it was.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Eversan.Common;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
  public class Basketball555Decoder : EversanBasketballDecoderBase, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Basketball;
      if (packet[0] == 129)
      {
        SetClockBasketballAndFootball(packet);
        SetScores(packet);
        SetFouls(packet);
        SetPeriodAndPossession(packet);
        SetBonuses(packet);

        SportType.ShotClockSecondTens = EversanAscii(packet[25]);
        SportType.ShotClockSecondOnes = EversanAscii(packet[26]);
      }
      return SportType;
    }
  }
}
