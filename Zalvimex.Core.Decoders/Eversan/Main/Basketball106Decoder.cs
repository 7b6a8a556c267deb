/*
 * Decodes type 1 basketball packets into SportType using its own byte layout for score, fouls,
 * timeouts, period and shot clock, which differs from the positions used by the base helpers. Only
 * the clock and the bonus flags come from base helpers. Any other type byte returns SportType
 * unchanged.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Eversan.Common;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
  public class Basketball106Decoder : EversanBasketballDecoderBase, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Basketball;
      if (packet[0] == 1)
      {
        SetClockBasketballAndFootball(packet);
        SportType.HomeScoreHundreds = EversanAscii(packet[11]);
        SportType.HomeScoreTens = EversanAscii(packet[12]);
        SportType.HomeScoreOnes = EversanAscii(packet[13]);
        SportType.GuestScoreHundreds = EversanAscii(packet[15]);
        SportType.GuestScoreTens = EversanAscii(packet[16]);
        SportType.GuestScoreOnes = EversanAscii(packet[17]);

        SportType.HomeFoulTens = EversanAscii(packet[18]);
        SportType.HomeFoulOnes = EversanAscii(packet[19]);
        SportType.HomeTimeouts = EversanAscii(packet[20]);
        SportType.GuestFoulTens = EversanAscii(packet[25]);
        SportType.GuestFoulOnes = EversanAscii(packet[26]);
        SportType.GuestTimeouts = EversanAscii(packet[24]);
        SportType.FoulPlayerTens = EversanAscii(packet[21]);
        SportType.FoulPlayerOnes = EversanAscii(packet[22]);

        SportType.FoulPlayerNumberOfFouls = EversanAscii(packet[23]);

        SportType.Period = EversanAscii(packet[14]);

        // Here a set 16 bit in packet[5] means home possession, the opposite sense from
        // SetPeriodAndPossession. For example, packet[5] = 80 (64 + 16) gives home possession '<'
        // and home bonus 'B'.
        if ((packet[5] & 16) != 0) // Home
        {
          SportType.HomePossession = '<';
          SportType.GuestPossession = ' ';
        }
        else
        {
          SportType.HomePossession = ' ';
          SportType.GuestPossession = '>'; // Guest has possession
        }

        SportType.HomeBonus = (packet[5] & 64) != 0 ? 'B' : ' '; // Home
        SportType.GuestBonus = (packet[5] & 32) != 0 ? 'B' : ' '; // Guest

        // SetBonuses reads the same 64 and 32 bits as the two lines above, and SetDoubleBonuses
        // adds the 8 and 4 bits from the same byte.
        SetBonuses(packet);
        SetDoubleBonuses(packet);

        // The shot clock at bytes 27 and 28 means a type 1 packet must hold at least 29 bytes.
        SportType.ShotClockSecondTens = EversanAscii(packet[27]); // ShotClockTens
        SportType.ShotClockSecondOnes = EversanAscii(packet[28]); // ShotClockOnes
      }
      return SportType;
    }
  }
}
