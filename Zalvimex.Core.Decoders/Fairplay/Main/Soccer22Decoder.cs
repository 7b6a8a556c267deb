/*
 * Decodes Fairplay soccer code 22 game frames (byte 1 is 129 and the frame is at least 18 bytes)
 * into one Soccer object kept across calls. It reads the clock, scores, shots, saves, corner
 * kicks, possession and period. Any other frame only refreshes EventId.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Debug = System.Diagnostics.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Soccer22Decoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        // Constructor
        public Soccer22Decoder()
        {
            _sport = new Soccer();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Soccer;

            if (packet[1] == 129 && packet.Length >= 18)
            {
                // A blank ones digit in byte 5 selects the seconds-and-tenths form, with the
                // minutes zeroed.
                if ((Char)Bcd(packet[5], 0) != ' ')
                {
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Bcd(packet[4], 1);
                    _sport.ClockMinutesOnes = Bcd(packet[4], 0);
                    _sport.ClockSecondTens = Bcd(packet[5], 1);
                    _sport.ClockSecondOnes = (Char)Bcd(packet[5], 0);
                    _sport.ClockTenthsSecond = '0';
                }
                else
                {
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = Bcd(packet[4], 1);
                    _sport.ClockSecondOnes = Bcd(packet[4], 0);
                    _sport.ClockTenthsSecond = Bcd(packet[5], 1);
                }
                _sport.HomeScoreTens = Bcd(packet[6], 1);
                _sport.HomeScoreOnes = Bcd(packet[6], 0);
                _sport.GuestScoreTens = Bcd(packet[7], 1);
                _sport.GuestScoreOnes = Bcd(packet[7], 0);
                _sport.HomeShotTens = Bcd(packet[12], 1);
                _sport.HomeShotOnes = Bcd(packet[12], 0);
                _sport.GuestShotTens = Bcd(packet[15], 1);
                _sport.GuestShotOnes = Bcd(packet[15], 0);
                // Byte 11 holds possession flags. Bit value 2 marks home with '<' and bit value 1
                // marks guest with '>', so a value of 3 sets both arrows.
                _sport.HomePossession = (packet[11] & 2) != 0 ? '<' : ' ';
                _sport.GuestPossession = (packet[11] & 1) != 0 ? '>' : ' ';
                // Saves are kept as two-digit strings, while corner kicks use only the ones digit
                // of bytes 14 and 17.
                _sport.HomeSaves = $"{Bcd(packet[13], 1)}{Bcd(packet[13], 0)}";
                _sport.HomeCornerKicks = $"{Bcd(packet[14], 0)}";
                _sport.GuestSaves = $"{Bcd(packet[16], 1)}{Bcd(packet[16], 0)}";
                _sport.GuestCornerKicks = $"{Bcd(packet[17], 0)}";
                _sport.Period = Bcd(packet[8], 0);
            }

            return _sport;
        }
    }
}
