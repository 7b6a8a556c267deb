/*
 * Base for the sport decoders. It owns one SportType instance per decoder and sets the clock
 * fields that most decoders share from fixed packet positions.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class ZalviMexDecoderBase<T>: DecoderCommon
    where T : Sport, new()
  {
    /// <summary>
    /// Created once in the constructor and mutated on every Decode, so each result is the same
    /// object.
    /// </summary>
    protected readonly T SportType;
    public ZalviMexDecoderBase()
    {
      SportType = new T();
    }

    internal void SetClock(char[] packet)
    {
      SportType.InternalClockStatus = packet[116];
      SportType.ClockMode = packet[117];
      SportType.PlayClockStatusInternal = packet[118];

      // A ':' or ' ' mode reads minutes and seconds from 2–5 with tenths forced to '0'. Any other
      // mode reads seconds from 2–3 and tenths from 4, with minutes zeroed; for example, "457" at
      // 2–4 gives 00:45.7.
      if ((SportType.ClockMode == ':') || (SportType.ClockMode == ' '))
      {
        SportType.ClockMinutesTens = packet[2];
        SportType.ClockMinutesOnes = packet[3];
        SportType.ClockSecondTens = packet[4];
        SportType.ClockSecondOnes = packet[5];
        SportType.ClockTenthsSecond = '0';
      }

      else
      {
        SportType.ClockMinutesTens = '0';
        SportType.ClockMinutesOnes = '0';
        SportType.ClockSecondTens = packet[2];
        SportType.ClockSecondOnes = packet[3];
        SportType.ClockTenthsSecond = packet[4];
      }
    }
  }
}
