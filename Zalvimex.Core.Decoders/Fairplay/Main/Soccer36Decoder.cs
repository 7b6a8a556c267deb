/*
 * Decodes Fairplay soccer code 36 game frames into a Soccer object kept across calls. This layout
 * is shorter than code 22: shots are in bytes 8 and 9 and the period is in byte 10. Possession,
 * saves and corner kicks are never set here.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Debug = System.Diagnostics.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Soccer36Decoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        public Soccer36Decoder()
        {
            _sport = new Soccer();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Soccer;

            // Byte 10 is the last one read, hence the 11-byte minimum. Other frame types leave the
            // object as it was.
            if (packet[1] == 129 && packet.Length >= 11)
            {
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
                _sport.HomeShotTens = Bcd(packet[8], 1);
                _sport.HomeShotOnes = Bcd(packet[8], 0);
                _sport.GuestShotTens = Bcd(packet[9], 1);
                _sport.GuestShotOnes = Bcd(packet[9], 0);
                // The period comes through Digit rather than Bcd.
                _sport.Period = Digit(packet[10]);
            }

            return _sport;
        }
    }
}
