/*
 * Decodes Fairplay volleyball game frames into a Volleyball object kept across calls, reading the
 * clock, scores and game number from bytes 4 to 8.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Debug = System.Diagnostics.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class VolleyballDecoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball _sport;
        public VolleyballDecoder()
        {
            _sport = new Volleyball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;

            // Byte 8 is the last one read, so 9 bytes are enough. Other frame types return the
            // previous state.
            if (packet[1] == 129 && packet.Length >= 9) //Game Information
            {
                //if clock >= 1 min, else show tenths of a second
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
                    // In the sub-minute form, byte 4 gives the seconds and the tens digit of byte
                    // 5 gives the tenths, with the minutes shown as 00.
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

                // The game number is a single digit, the ones digit of byte 8.
                _sport.Game = Bcd(packet[8], 0);
            }

            return _sport;
        }
    }
}
