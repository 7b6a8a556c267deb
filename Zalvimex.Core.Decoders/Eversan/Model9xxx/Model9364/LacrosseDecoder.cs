/*
 * Turns a lacrosse packet into one reusable HockeyLacrosse snapshot tagged as Lacrosse, reading
 * every packet whatever its first byte. The clock rule matches the football decoder. While minutes
 * are nonzero it uses ':' with the tenths set to '0'. Once both minute digits are '0' it uses '.'
 * with the tenths digit from byte 10. Scores, player pop-ups, home shots on goal and timeouts
 * follow at bytes 12 to 23.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9364

{
  public class LacrosseDecoder : DecoderCommon, IDecoder
  {
    #region Properties

    private readonly HockeyLacrosse _sport;

    #endregion Properties

    #region Constructors

    public LacrosseDecoder()
    {
      _sport = new HockeyLacrosse();
    }

    #endregion Constructors

    #region IDecoder

    public Sport Decode(byte[] packet)
    {
      _sport.EventId = EventType.Lacrosse;
      var clockMinutesTens = EversanAscii(packet[6]);
      var clockMinutesOnes = EversanAscii(packet[7]);
      var clockSecondTens  = EversanAscii(packet[8]);
      var clockSecondOnes  = EversanAscii(packet[9]);

      // For example, minute digits 0,0 with seconds 3,0 give '.' and show 30 seconds plus a tenth.
      if (clockMinutesTens == '0' && clockMinutesOnes == '0')
      {
        //  mins=0, use all decimals
        _sport.ClockMode = '.';
        _sport.ClockMinutesTens = '0';
        _sport.ClockMinutesOnes = '0';
        _sport.ClockSecondTens = clockSecondTens;
        _sport.ClockSecondOnes = clockSecondOnes;
        _sport.ClockTenthsSecond = EversanAscii(packet[10]);
      }
      else
      {
        //  mins>0, use all colons
        _sport.ClockMode = ':';
        _sport.ClockMinutesTens = EversanAscii(packet[6]);
        _sport.ClockMinutesOnes = EversanAscii(packet[7]);
        _sport.ClockSecondTens = EversanAscii(packet[8]);
        _sport.ClockSecondOnes = EversanAscii(packet[9]);
        _sport.ClockTenthsSecond = '0';
      }

      _sport.HomeScoreTens = EversanAscii(packet[12]);
      _sport.HomeScoreOnes = EversanAscii(packet[13]);
      _sport.GuestScoreTens = EversanAscii(packet[14]);
      _sport.GuestScoreOnes = EversanAscii(packet[15]);
      // Each pop-up string joins two converted characters. The home string takes byte 20 before
      // byte 16, and the guest string takes bytes 17 then 18.
      _sport.HomePlayerPopUp = $"{EversanAscii(packet[20])}{EversanAscii(packet[16])}";
      _sport.GuestPlayerPopUp = $"{EversanAscii(packet[17])}{EversanAscii(packet[18])}";
      // The home shot digits come from bytes 19 and 21, on either side of byte 20 used by the home
      // pop-up.
      _sport.HomeShotOnGoalTens = EversanAscii(packet[19]);
      _sport.HomeShotOnGoalOnes = EversanAscii(packet[21]);
      _sport.HomeTimeOut = EversanAscii(packet[22]);
      _sport.GuestTimeOut = EversanAscii(packet[23]);

      return _sport;
    }

    #endregion IDecoder
  }
}
