/*
 * Turns one framed ASCII packet into updates on a single Basketball object that lives as long as
 * the decoder. Byte 3 picks the message kind, and bytes 4 and 5 pick a sub-kind. The digit
 * characters sit at fixed offsets and pass through Ascii into score, game-clock, timeout and
 * shot-clock fields. Only the fields of the matched kind are written, so the rest keep their
 * values from earlier packets and the returned object is a running snapshot.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ElakEmk.Main
{
    public class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and returned by every Decode call, so all callers hold the same mutated
        /// instance.
        /// </summary>
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // An unmatched kind writes nothing but EventId. The score branch reads up to index 13,
            // so a packet shorter than 14 bytes throws there.
            switch (packet[3])
            {
                case 82:
                    _sport.HomeScoreHundreds = Ascii(packet[6]);
                    _sport.HomeScoreTens = Ascii(packet[7]);
                    _sport.HomeScoreOnes = Ascii(packet[8]);
                    _sport.GuestScoreHundreds = Ascii(packet[11]);
                    _sport.GuestScoreTens = Ascii(packet[12]);
                    _sport.GuestScoreOnes = Ascii(packet[13]);
                    break;

                case 84:
                    if (packet[4] == 80)
                    {
                        // Blanks in both minute positions mean a sub-minute display: minutes
                        // become '0', the mode becomes '.', and the tenths digit is taken from
                        // byte 12.
                        if (packet[6] == 32 &&
                            packet[7] == 32)
                        {
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            _sport.ClockMode = '.';
                            _sport.ClockSecondTens = Ascii(packet[9]);
                            _sport.ClockSecondOnes = Ascii(packet[10]);
                            _sport.ClockTenthsSecond = Ascii(packet[12]);
                        }
                        else
                        {
                            // Otherwise the clock is shown as minutes:seconds, and the tenths are
                            // forced to '0'.
                            _sport.ClockMode = ':';
                            _sport.ClockMinutesTens = Ascii(packet[6]);
                            _sport.ClockMinutesOnes = Ascii(packet[7]);
                            _sport.ClockSecondTens = Ascii(packet[9]);
                            _sport.ClockSecondOnes = Ascii(packet[10]);
                            _sport.ClockTenthsSecond = '0';
                        }
                    }
                    else if (packet[4] == 79)
                    {
                        if (packet[5] == 58)
                        {
                            //Timeouts
                            _sport.HomeTimeouts = Ascii(packet[7]);
                            _sport.GuestTimeouts = Ascii(packet[10]);
                        }
                        else if (packet[5] == 84)
                        {
                            //Timeout Clock
                            _sport.TimeoutClockSecondTens = Ascii(packet[7]);
                            _sport.TimeoutClockSecondOnes = Ascii(packet[8]);
                        }
                    }
                    break;

                case 65:
                    if (packet[4] == 84)
                    {
                        _sport.ShotClockSecondTens = Ascii(packet[6]);
                        _sport.ShotClockSecondOnes = Ascii(packet[7]);
                    }
                    break;
            }
            return _sport;
        }
    }
}
