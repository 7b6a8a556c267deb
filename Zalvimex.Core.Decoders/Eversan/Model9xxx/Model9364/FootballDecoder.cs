/*
 * Turns a football scoreboard packet into one reusable Football snapshot, which every call
 * returns. There is no type-byte check, so every packet overwrites the clock, score, distance to
 * go, ball position, down, quarter and timeouts from fixed bytes. The clock shows minutes and
 * seconds with ':' while minutes remain. Once both minute digits are '0', it shows seconds and
 * tenths with '.'.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9364
{
  public class FootballDecoder : DecoderCommon, IDecoder
  {
    #region Properties

    private readonly Football _sport;

    #endregion Properties

    #region Constructors

    public FootballDecoder()
    {
      _sport = new Football();
    }

    #endregion Constructors

    #region IDecoder

    public Sport Decode(byte[] packet)
    {
      _sport.EventId = EventType.Football;
      // Byte 23 is read unconditionally, so packets must be at least 24 bytes long.
      var clockMinutesTens = EversanAscii(packet[6]);
      var clockMinutesOnes = EversanAscii(packet[7]);
      var clockSecondTens  = EversanAscii(packet[8]);
      var clockSecondOnes  = EversanAscii(packet[9]);

      // For example, digits 0,0,4,5 give mode '.', showing 45 seconds plus the tenths digit from
      // byte 10. Digits 1,2,3,4 give 12:34, with the tenths forced to '0'.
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
      _sport.ToGoTens = EversanAscii(packet[16]);
      _sport.ToGoOnes = EversanAscii(packet[17]);
      _sport.BallOnTens = EversanAscii(packet[18]);
      _sport.BallOnOnes = EversanAscii(packet[19]);
      _sport.Down = EversanAscii(packet[20]);
      _sport.Quarter = EversanAscii(packet[21]);
      _sport.HomeTimeouts = EversanAscii(packet[22]);
      _sport.GuestTimeouts = EversanAscii(packet[23]);


      return _sport;
    }

    #endregion IDecoder
  }
}
