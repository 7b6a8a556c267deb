/*
 * Turns one fixed-layout BlueVane basketball packet into scoreboard fields. Bytes 0 to 14 carry
 * digit characters read through Ascii, and byte 15 holds flag bits that choose the game clock
 * layout, the shot clock layout, the score hundreds digits and the horn. Every call overwrites the
 * same Basketball object and returns it. A packet shorter than 16 bytes throws on indexing, and
 * the exception is printed and rethrown.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.BlueVane.Main
{
    internal class BasketballDecoder : DecoderCommon,
        IDecoder, System.IDisposable
    {
        /// <summary>
        /// One instance lives as long as the decoder, so every returned reference is this object
        /// and later packets change it.
        /// </summary>
        private readonly Contracts.Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Contracts.Basketball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {

            try
            {
                _sport.EventId = EventType.Basketball;
                // GetClockMode returns only '.' or ':', so one of the two cases below always runs.
                var mode = GetClockMode(packet);
                switch (mode)
                {
                    // Seconds-and-tenths layout: bytes 0 and 1 are seconds, byte 2 is blank and
                    // byte 3 is tenths, so "45 7" becomes 00 minutes and 45.7 seconds.
                    case '.':
                        _sport.ClockMode = '.';
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = DecoderCommon.BlankToZero(Ascii(packet[0]));
                        _sport.ClockSecondOnes = DecoderCommon.BlankToZero(Ascii(packet[1]));
                        _sport.ClockTenthsSecond = DecoderCommon.BlankToZero(Ascii(packet[3]));
                        break;
                    case ':':
                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = DecoderCommon.BlankToZero(Ascii(packet[0]));
                        _sport.ClockMinutesOnes = DecoderCommon.BlankToZero(Ascii(packet[1]));
                        _sport.ClockSecondTens = DecoderCommon.BlankToZero(Ascii(packet[2]));
                        _sport.ClockSecondOnes = DecoderCommon.BlankToZero(Ascii(packet[3]));
                        _sport.ClockTenthsSecond = '0';
                        break;
                }

                // With flag 0x40 set, bytes 10 and 11 are shot clock ones and tenths with a blank
                // tens digit; otherwise they are tens and ones with blank tenths.
                if ((packet[15] & 0x40) != 0)
                {
                    _sport.ShotClockSecondTens = ' ';
                    _sport.ShotClockSecondOnes = Ascii(packet[10]);
                    _sport.ShotClockTenthsSecond = Ascii(packet[11]);
                }
                else
                {
                    _sport.ShotClockSecondTens = Ascii(packet[10]);
                    _sport.ShotClockSecondOnes = Ascii(packet[11]);
                    _sport.ShotClockTenthsSecond = ' ';
                }
                _sport.HomeFoulOnes = Ascii(packet[4]);
                _sport.GuestFoulOnes = Ascii(packet[5]);
                _sport.HomeScoreTens = Ascii(packet[6]);
                _sport.HomeScoreOnes = Ascii(packet[7]);
                // Bit 0x20 adds a hundreds digit of '1'. It is suppressed when both lower digits
                // are '9', so "1" combined with "99" can never be shown.
                _sport.HomeScoreHundreds = ((packet[15] & 0x20) != 0 && !(_sport.HomeScoreTens == '9' && _sport.HomeScoreOnes == '9')) ? '1' : ' '; // this needs to be adjusted if scores increase above 199
                _sport.GuestScoreTens = Ascii(packet[8]);
                _sport.GuestScoreOnes = Ascii(packet[9]);
                // The guest hundreds digit follows the same rule, using flag 0x10.
                _sport.GuestScoreHundreds = ((packet[15] & 0x10) != 0 && !(_sport.GuestScoreTens == '9' && _sport.GuestScoreOnes == '9')) ? '1' : ' '; // this needs to be adjusted if scores increase above 199
                _sport.HomeTimeouts = Ascii(packet[12]);
                _sport.GuestTimeouts = Ascii(packet[13]);
                _sport.Period = Ascii(packet[14]);
                // Flag 0x02 in byte 15 turns the horn on as 'H'.
                _sport.Horn = ((packet[15] & 0x02) != 0) ? 'H' : ' ';
                return _sport;
            }
            catch (Exception ex)
            {
                Debug.Print("PacketDecoders.BlueVane.BasketballDecoder" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns '.' only when flag 0x04 in byte 15 is set and byte 2 reads as a blank; every
        /// other combination gives ':'.
        /// </summary>
        private static char GetClockMode(byte[] packet)
        {
            var mode = ((packet[15] & 0x04) != 0 && Ascii(packet[2]) == ' ') ? '.' : ':'; // d.d.d.
            return mode;
        }
    }
}
