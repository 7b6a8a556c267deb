/*
 * Decodes Fairplay lacrosse frames into a HockeyLacrosse object that is kept across calls. Type
 * 129 sets the clock, scores and period from bytes 4 to 8, and type 193 sets only the shot clock
 * from byte 7. Penalty and shot-on-goal fields are never written here.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Debug = System.Diagnostics.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class LacrosseDecoder : DecoderCommon, IDecoder
    {
        private readonly HockeyLacrosse _sport;

        // Constructor 
        public LacrosseDecoder()
        {
            _sport = new HockeyLacrosse();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Lacrosse;

            switch (packet[1])
            {
                case 129:
                    // Bytes up to index 8 are read, so a 9-byte frame is enough, unlike the 33
                    // bytes the hockey layout needs.
                    if (packet.Length < 9)
                        break;
                    // If the ones digit of byte 5 is blank, byte 4 is read as seconds and the tens
                    // digit of byte 5 as tenths. Otherwise bytes 4 and 5 give minutes and seconds.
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
                    _sport.Period = Bcd(packet[8], 0);
                    break;
                case 193:
                    if (packet.Length < 8)
                        break;
                    _sport.ShotClockTens = Bcd(packet[7], 1);
                    _sport.ShotClockOnes = Bcd(packet[7], 0);
                    break;
            }
            // Returns the shared instance, so an unknown frame type yields the previous state.
            return _sport;
        }
    }
}
