/*
 * Copies fixed character positions of a packet into a BaseballSoftball object, tagged as baseball
 * or softball by the event type given at construction. The bytes are turned into chars, the base
 * class sets the shared clock fields, and then each field is copied one char at a time. Team
 * names, pitch speed and pitch count are read as fixed-width strings. The same SportType instance
 * is filled and returned on every call, so callers holding an earlier result see it change in
 * place.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class BaseballSoftballDecoder : ZalviMexDecoderBase<BaseballSoftball>, IDecoder
  {
    private readonly EventType _eventType;

    /// <summary>
    /// Autodetect passes Baseball or Softball here; the value is written into EventId on each
    /// decode.
    /// </summary>
    public BaseballSoftballDecoder(EventType eventType)
    {
      _eventType = eventType;
    }
    public Sport Decode(byte[] packet)
    {
      SportType.EventId = _eventType;
      var baseball = Util.Bytes2Chars(packet);
      SetClock(baseball);

      // Sport fields start at position 6, after the two-character code at 0–1 and the clock digits
      // at 2–5 that SetClock reads.
      SportType.Balls = baseball[6];
      SportType.Strikes = baseball[7];
      SportType.Outs = baseball[8];
      SportType.InningTens = baseball[9];
      SportType.InningOnes = baseball[10];
      SportType.GuestRunTens = baseball[11];
      SportType.GuestRunOnes = baseball[12];
      SportType.HomeRunTens = baseball[13];
      SportType.HomeRunOnes = baseball[14];
      SportType.TopBottomInning = baseball[15];
      SportType.GuestHitsTens = baseball[16];
      SportType.GuestHitsOnes = baseball[17];
      SportType.HomeHitsTens = baseball[18];
      SportType.HomeHitsOnes = baseball[19];
      SportType.GuestErrors = baseball[20];
      SportType.HomeErrors = baseball[21];
      SportType.AtBatTens = baseball[22];
      SportType.AtBatOnes = baseball[23];
      SportType.ErrorFlag = baseball[24];
      SportType.GuestErrorNumber = baseball[25];
      SportType.TopOfInning = baseball[26];
      SportType.BottomOfInning = baseball[27];
      // Positions 28 and 29 are not read; the per-inning scores alternate guest then home from 30
      // to 49.
      SportType.GuestInning1 = baseball[30];
      SportType.HomeInning1 = baseball[31];
      SportType.GuestInning2 = baseball[32];
      SportType.HomeInning2 = baseball[33];
      SportType.GuestInning3 = baseball[34];
      SportType.HomeInning3 = baseball[35];
      SportType.GuestInning4 = baseball[36];
      SportType.HomeInning4 = baseball[37];
      SportType.GuestInning5 = baseball[38];
      SportType.HomeInning5 = baseball[39];
      SportType.GuestInning6 = baseball[40];
      SportType.HomeInning6 = baseball[41];
      SportType.GuestInning7 = baseball[42];
      SportType.HomeInning7 = baseball[43];
      SportType.GuestInning8 = baseball[44];
      SportType.HomeInning8 = baseball[45];
      SportType.GuestInning9 = baseball[46];
      SportType.HomeInning9 = baseball[47];
      SportType.GuestInning10 = baseball[48];
      SportType.HomeInning10 = baseball[49];
      // Names take eight characters each: guest at 50–57, home at 58–65.
      SportType.GuestTeamName = GetStringValue(baseball, 50, 8);
      SportType.HomeTeamName = GetStringValue(baseball, 58, 8);
      SportType.OnFirst = baseball[66];
      SportType.OnSecond = baseball[67];
      SportType.OnThird = baseball[68];
      // Three-character fields: speed at 69–71 and count at 72–74.
      SportType.PitchSpeed = GetStringValue(baseball, 69, 3);
      SportType.PitchCount = GetStringValue(baseball, 72, 3);
      return SportType;
    }
  }
}
