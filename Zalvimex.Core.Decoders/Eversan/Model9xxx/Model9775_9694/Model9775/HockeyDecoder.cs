/*
 * Decodes Model 9775 hockey packets into one reusable HockeyLacrosse snapshot, which every call
 * returns. The first byte is never checked, so each packet rewrites every field below. The game
 * clock sits at bytes 7 to 11, one byte later than in the 9364 decoders. Scores and shots on goal
 * come next, then four six-byte penalty slots from byte 20 to byte 43.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694.Model9775
{
  public class HockeyDecoder : DecoderCommon, IDecoder
  {
    #region Properties

    private readonly HockeyLacrosse _sport;

    #endregion Properties

    #region Constructors

    public HockeyDecoder()
    {
      _sport = new HockeyLacrosse();
    }

    #endregion Constructors

    #region IDecoder

    public Sport Decode(byte[] packet)
    {
      _sport.EventId = EventType.Hockey;
      // Byte 43 is read unconditionally, so packets must hold at least 44 bytes.
      var clockMinutesTens = EversanAscii(packet[7]);
      var clockMinutesOnes = EversanAscii(packet[8]);
      var clockSecondTens = EversanAscii(packet[9]);
      var clockSecondOnes = EversanAscii(packet[10]);

      // For example, minutes 0,0 with seconds 5,9 give mode '.', showing 59 seconds plus the
      // tenths digit from byte 11. Minutes 0,8 give 08:59 with the tenths set to '0'.
      if (clockMinutesOnes == '0' && clockMinutesTens == '0')
      {
        //  mins=0, use all decimals
        _sport.ClockMode = '.';
        _sport.ClockMinutesTens = '0';
        _sport.ClockMinutesOnes = '0';
        _sport.ClockSecondTens = clockSecondTens;
        _sport.ClockSecondOnes = clockSecondOnes;
        _sport.ClockTenthsSecond = EversanAscii(packet[11]);
      }
      else
      {
        //  mins>0, use all colons
        _sport.ClockMode = ':';
        _sport.ClockMinutesTens = clockMinutesTens;
        _sport.ClockMinutesOnes = clockMinutesOnes;
        _sport.ClockSecondTens = clockSecondTens;
        _sport.ClockSecondOnes = clockSecondOnes;
        _sport.ClockTenthsSecond = '0';
      }

      _sport.HomeScoreTens = EversanAscii(packet[12]);
      _sport.HomeScoreOnes = EversanAscii(packet[13]);
      _sport.GuestScoreTens = EversanAscii(packet[14]);
      _sport.GuestScoreOnes = EversanAscii(packet[15]);
      // Only the ones digits of shots on goal are read, from bytes 17 and 19.
      _sport.HomeShotOnGoalOnes = EversanAscii(packet[17]);
      _sport.GuestShotOnGoalOnes = EversanAscii(packet[19]);

      // Each penalty slot spans six bytes: player tens, player ones, a minutes-tens byte that is
      // not read and is shown as a blank, then minutes ones, second tens and second ones. Home
      // slot 1 starts at byte 20, home slot 2 at 26, guest slot 1 at 32 and guest slot 2 at 38.
      _sport.HomePenaltyPlayer1Tens = EversanAscii(packet[20]);
      _sport.HomePenaltyPlayer1Ones = EversanAscii(packet[21]);
      _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
      _sport.HomePenaltyPlayer1ClockMinutesOnes = EversanAscii(packet[23]);
      _sport.HomePenaltyPlayer1ClockSecondTens = EversanAscii(packet[24]);
      _sport.HomePenaltyPlayer1ClockSecondOnes = EversanAscii(packet[25]);

      _sport.HomePenaltyPlayer2Tens = EversanAscii(packet[26]);
      _sport.HomePenaltyPlayer2Ones = EversanAscii(packet[27]);
      _sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
      _sport.HomePenaltyPlayer2ClockMinutesOnes = EversanAscii(packet[29]);
      _sport.HomePenaltyPlayer2ClockSecondTens = EversanAscii(packet[30]);
      _sport.HomePenaltyPlayer2ClockSecondOnes = EversanAscii(packet[31]);

      _sport.GuestPenaltyPlayer1Tens = EversanAscii(packet[32]);
      _sport.GuestPenaltyPlayer1Ones = EversanAscii(packet[33]);
      _sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
      _sport.GuestPenaltyPlayer1ClockMinutesOnes = EversanAscii(packet[35]);
      _sport.GuestPenaltyPlayer1ClockSecondTens = EversanAscii(packet[36]);
      _sport.GuestPenaltyPlayer1ClockSecondOnes = EversanAscii(packet[37]);

      _sport.GuestPenaltyPlayer2Tens = EversanAscii(packet[38]);
      _sport.GuestPenaltyPlayer2Ones = EversanAscii(packet[39]);
      _sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
      _sport.GuestPenaltyPlayer2ClockMinutesOnes = EversanAscii(packet[41]);
      _sport.GuestPenaltyPlayer2ClockSecondTens = EversanAscii(packet[42]);
      _sport.GuestPenaltyPlayer2ClockSecondOnes = EversanAscii(packet[43]);

      return _sport;
    }

    #endregion IDecoder
  }
}
