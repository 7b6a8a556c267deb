/*
 * Runs DecodeHockey from EversanHockeyBaseDecoder on every packet. Then, for type 131 packets
 * only, it sets the four penalty-clock minutes-tens digits from bytes 28, 34, 40 and 46.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Eversan.Common;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694.Model9694
{
  public class HockeyDecoder : EversanHockeyBaseDecoder, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      DecodeHockey(packet);
      if (packet[0] == 131)
      {
        SportType.HomePenaltyPlayer1ClockMinutesTens = EversanAscii(packet[28]);
        SportType.HomePenaltyPlayer2ClockMinutesTens = EversanAscii(packet[34]);
        SportType.GuestPenaltyPlayer1ClockMinutesTens = EversanAscii(packet[40]);
        SportType.GuestPenaltyPlayer2ClockMinutesTens = EversanAscii(packet[46]);
      }
      return SportType;
    }
  }
}
