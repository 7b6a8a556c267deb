/*
 * Fills one reusable BaseballSoftball snapshot from a scoreboard packet and returns that same
 * object on every call. Only packets whose first byte is 70 or 135 change the ball, strike and out
 * counts, the runs, hits and errors, and the per-inning digits. Any other type byte returns the
 * snapshot with the values left from earlier packets. The inning number and the top/bottom markers
 * come from TopBottomInning2. It receives the snapshot only after every digit above has been
 * written.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
  public class BaseballDecoder : DecoderCommon, IDecoder
  {
    #region Properties

    /// <summary>
    /// Created once per decoder, so a caller holding an earlier result sees it change on the next
    /// Decode.
    /// </summary>
    private readonly BaseballSoftball _sport;

    #endregion Properties

    #region Constructors

    public BaseballDecoder()
    {
      _sport = new BaseballSoftball();
    }

    #endregion Constructors

    #region IDecoder

    public Sport Decode(byte[] packet)
    {
      _sport.EventId = EventType.Baseball;
      // The 70/135 layout reads up to byte 41, so such packets need at least 42 bytes; a shorter
      // array throws IndexOutOfRangeException.
      switch (packet[0])
      {
        case 70:
        case 135:
          _sport.Balls = EversanAscii(packet[7]);
          _sport.Strikes = EversanAscii(packet[8]);
          _sport.Outs = EversanAscii(packet[9]);
          _sport.GuestRunTens = EversanAscii(packet[12]);
          _sport.GuestRunOnes = EversanAscii(packet[13]);
          _sport.GuestHitsTens = EversanAscii(packet[14]);
          _sport.GuestHitsOnes = EversanAscii(packet[15]);
          _sport.GuestErrors = EversanAscii(packet[16]);
          _sport.HomeRunTens = EversanAscii(packet[17]);
          _sport.HomeRunOnes = EversanAscii(packet[18]);
          _sport.HomeHitsTens = EversanAscii(packet[19]);
          _sport.HomeHitsOnes = EversanAscii(packet[20]);
          _sport.HomeErrors = EversanAscii(packet[21]);
          _sport.GuestInning1 = EversanAscii(packet[22]);
          _sport.GuestInning2 = EversanAscii(packet[23]);
          _sport.GuestInning3 = EversanAscii(packet[24]);
          _sport.GuestInning4 = EversanAscii(packet[25]);
          _sport.GuestInning5 = EversanAscii(packet[26]);
          _sport.GuestInning6 = EversanAscii(packet[27]);
          _sport.GuestInning7 = EversanAscii(packet[28]);
          _sport.GuestInning8 = EversanAscii(packet[29]);
          _sport.GuestInning9 = EversanAscii(packet[30]);
          _sport.GuestInning10 = EversanAscii(packet[31]);
          _sport.HomeInning1 = EversanAscii(packet[32]);
          _sport.HomeInning2 = EversanAscii(packet[33]);
          _sport.HomeInning3 = EversanAscii(packet[34]);
          _sport.HomeInning4 = EversanAscii(packet[35]);
          _sport.HomeInning5 = EversanAscii(packet[36]);
          _sport.HomeInning6 = EversanAscii(packet[37]);
          _sport.HomeInning7 = EversanAscii(packet[38]);
          _sport.HomeInning8 = EversanAscii(packet[39]);
          _sport.HomeInning9 = EversanAscii(packet[40]);
          _sport.HomeInning10 = EversanAscii(packet[41]);

          var topBottomInning = TopBottomInning2(_sport);
          // Index 2 holds 'T' or 'B' and indexes 0 and 1 hold the inning digits. If index 2 is
          // neither letter, the markers from the previous packet stay in place, but the inning
          // digits are still replaced.
          if (topBottomInning[2] == 'T')
          {
            // For 'T' the dot goes in the top slot and the bottom slot is blanked, and the reverse
            // happens for 'B', so only one marker shows.
            _sport.TopBottomInning = 'T';
            _sport.TopOfInning = '.';
            _sport.BottomOfInning = ' ';
          }

          if (topBottomInning[2] == 'B')
          {
            _sport.TopBottomInning = 'B';
            _sport.TopOfInning = ' ';
            _sport.BottomOfInning = '.';
          }

          _sport.InningTens = topBottomInning[0];
          _sport.InningOnes = topBottomInning[1];
          break;
      }
      return _sport;
    }

    #endregion IDecoder
  }
}
