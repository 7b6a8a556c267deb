/*
 * Copies fixed byte positions of a Colorado Timing water polo frame into one reused WaterPolo
 * object on every call. These are the game clock with tenths and hundredths, the shot clock, the
 * period and the timeout time, then guest score and timeouts at bytes 26 to 28 and home at bytes
 * 61 to 63. The frame needs at least 64 bytes, or indexing throws.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ColoradoTiming.Main
{
    internal class WaterpoloDecoder : DecoderCommon,
        IDecoder, System.IDisposable
    {
        private readonly WaterPolo _sport;

        public WaterpoloDecoder()
        {
            _sport = new WaterPolo();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.WaterPolo;
            _sport.ClockMode = ':';
            _sport.ClockMinutesTens = Ascii(packet[11]);
            _sport.ClockMinutesOnes = Ascii(packet[12]);
            _sport.ClockSecondTens = Ascii(packet[14]);
            _sport.ClockSecondOnes = Ascii(packet[15]);
            _sport.ClockTenthsSecond = Ascii(packet[17]);
            _sport.ClockHundreths = Ascii(packet[18]);
            _sport.ShotClockTens = Ascii(packet[19]);
            _sport.ShotClockOnes = Ascii(packet[20]);
            _sport.Period = Ascii(packet[21]);

            // Bytes 13, 16 and 23 are not read; the timeout time has only minutes ones, seconds
            // tens and seconds ones.
            _sport.TimeoutMinutesOnes = Ascii(packet[22]);
            _sport.TimeoutSecondsTens = Ascii(packet[24]);
            _sport.TimeoutSecondsOnes = Ascii(packet[25]);

            _sport.GuestScoreTens = Ascii(packet[26]);
            _sport.GuestScoreOnes = Ascii(packet[27]);
            _sport.GuestTimeouts = Ascii(packet[28]);

            _sport.HomeScoreTens = Ascii(packet[61]);
            _sport.HomeScoreOnes = Ascii(packet[62]);
            _sport.HomeTimeouts = Ascii(packet[63]);

            return _sport;
        }
    }
}
