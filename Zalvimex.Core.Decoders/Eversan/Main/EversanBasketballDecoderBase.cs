/*
 * Holds byte-layout helpers shared by the Eversan basketball decoders, each writing one group of
 * fields into SportType from a packet. Byte 5 is a flag byte that several helpers read for period,
 * possession, bonus and double bonus. Each decoder calls only the groups that apply to its packet
 * type.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Eversan.Common;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
  public class EversanBasketballDecoderBase : EversanDecoderBase<Basketball>
  {
    internal void SetScores(byte[] packet)
    {
      // Only the hundreds digits go through AsciiDigitOrBlank, after the EversanAscii result is
      // cast back to a byte.
      SportType.HomeScoreHundreds = AsciiDigitOrBlank((byte)EversanAscii(packet[11]));
      SportType.HomeScoreTens = EversanAscii(packet[12]);
      SportType.HomeScoreOnes = EversanAscii(packet[13]);
      SportType.GuestScoreHundreds = AsciiDigitOrBlank((byte)EversanAscii(packet[14]));
      SportType.GuestScoreTens = EversanAscii(packet[15]);
      SportType.GuestScoreOnes = EversanAscii(packet[16]);
    }

    internal void SetFouls(byte[] packet)
    {
      SportType.HomeFoulTens = EversanAscii(packet[17]);
      SportType.HomeFoulOnes = EversanAscii(packet[18]);
      SportType.GuestFoulTens = EversanAscii(packet[23]);
      SportType.GuestFoulOnes = EversanAscii(packet[24]);

      SportType.FoulPlayerTens = EversanAscii(packet[19]);
      SportType.FoulPlayerOnes = EversanAscii(packet[20]);
      SportType.FoulPlayerNumberOfFouls = EversanAscii(packet[22]);
    }

    internal void SetPeriodAndPossession(byte[] packet)
    {
      SportType.Period = EversanPeriod(packet[5]);
      // A clear 16 bit means home possession here. For example, packet[5] = 64 gives home '<' with
      // a blank guest arrow, and also the home bonus in SetBonuses.
      if ((packet[5] & 16) == 0) // Home
      {
        SportType.HomePossession = '<';
        SportType.GuestPossession = ' ';
      }
      else
      {
        SportType.HomePossession = ' ';
        SportType.GuestPossession = '>'; // Guest has possession
      }
    }

    internal void SetBonuses(byte[] packet)
    {
      SportType.HomeBonus = (packet[5] & 64) != 0 ? 'B' : ' '; // Home
      SportType.GuestBonus = (packet[5] & 32) != 0 ? 'B' : ' '; // Guest
    }

    internal void SetDoubleBonuses(byte[] packet)
    {
      // Bit 8 marks the home double bonus and bit 4 the guest double bonus; packet[5] = 12 sets
      // both to 'B'.
      SportType.HomeDoubleBonus = (packet[5] & 8) != 0 ? 'B' : ' '; // Home
      SportType.GuestDoubleBonus = (packet[5] & 4) != 0 ? 'B' : ' '; // Guest

    }
  }
}
