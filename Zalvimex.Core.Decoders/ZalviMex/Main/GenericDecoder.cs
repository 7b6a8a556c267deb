/*
 * Fills a Generic object from a packet without calling SetClock. It reads its own timeout timer
 * and four clock digits from positions 2–8. The clock mode and status come from 20–22 rather than
 * the 116–118 block the other decoders use.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class GenericDecoder : ZalviMexDecoderBase<Generic>, IDecoder
  {
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = EventType.Generic;
      var generic = Util.Bytes2Chars(packet);
      // The timeout timer starts at 2, right after the two-character code.
      SportType.TOTimerMinutesOnes = generic[2];
      SportType.TOTimerSecondsTens = generic[3];
      SportType.TOTimerSecondsOnes = generic[4];
      SportType.ClockDigit1 = generic[5];
      SportType.ClockDigit2 = generic[6];
      SportType.ClockDigit3 = generic[7];
      SportType.ClockDigit4 = generic[8];
      SportType.HomeHundreds = generic[9];
      SportType.HomeTens = generic[10];
      SportType.HomeOnes = generic[11];
      SportType.GuestHundreds = generic[12];
      SportType.GuestTens = generic[13];
      SportType.GuestOnes = generic[14];
      SportType.Period = generic[15];
      SportType.HomeFouls = generic[16];
      SportType.GuestFouls = generic[17];
      SportType.HomeNumberOfTO = generic[18];
      SportType.GuestNumberOfTO = generic[19];
      SportType.ClockMode = generic[20];
      SportType.InternalClockStatus = generic[21];
      SportType.PlayClockStatusInternal = generic[22];
      SportType.PlayClockDisplay = generic[23];
      // Builds a two-character string from positions 24 and 25, the same result as joining them by
      // interpolation.
      SportType.PlayClock = new string(new[] {generic[24], generic[25]});
      return SportType;
    }
  }
}
