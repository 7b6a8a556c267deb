/*
 * Turns one framed Colosseo basketball packet into updates on a single Basketball object that
 * lives as long as the decoder. Byte 2 selects the packet type: game clock, score state, shot
 * clock or timeout clock. Each type writes only the fields it carries, so every other field keeps
 * its value from earlier packets, and the returned object holds the accumulated state. An unknown
 * type byte changes nothing except EventId.
 */
using System;
using static System.String;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Colosseo.Main
{
    public class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused across calls and returned by reference, so callers get the same instance every
        /// time.
        /// </summary>
        private readonly Contracts.Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Contracts.Basketball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            var data = packet;
            _sport.EventId = EventType.Basketball;
            switch (data[2])
            {
                case 0x01: //Game Clock Data
                    _sport.ClockMode = data[3] == 0x52 ? 'R' : 'S';
                    // Period changes only when byte 5 is 0x50; otherwise the previous period is
                    // kept.
                    _sport.Period = data[5] == 0x50 ? Ascii(data[4]) : _sport.Period;
                    // A ':' at byte 8 selects minutes:seconds, with digits at bytes 6, 7, 9 and
                    // 10, so 1 2 : 3 4 gives 12:34. Otherwise bytes 6 and 7 hold seconds and byte
                    // 9 holds tenths, so 5 9 at 6-7 and 3 at 9 give 59.3, and byte 8 is not read.
                    if (Ascii(data[8]) == ':')
                    {
                        _sport.ClockMinutesTens = Ascii(data[6]);
                        _sport.ClockMinutesOnes = Ascii(data[7]);
                        _sport.ClockSecondTens = Ascii(data[9]);
                        _sport.ClockSecondOnes = Ascii(data[10]);
                        _sport.ClockTenthsSecond = ' ';
                        // ClockMode is left as the display format, ':' or '.', which
                        // StartStopSignalEmulator switches on.
                        _sport.ClockMode = ':';
                    }
                    else
                    {
                        _sport.ClockMinutesTens = ' ';
                        _sport.ClockMinutesOnes = ' ';
                        _sport.ClockSecondTens = Ascii(data[6]);
                        _sport.ClockSecondOnes = Ascii(data[7]);
                        _sport.ClockTenthsSecond = Ascii(data[9]);
                        _sport.ClockMode = '.';
                    }
                    break;
                case 0x02: //Score State Data
                    _sport.HomeScoreHundreds = Ascii(data[3]);
                    _sport.HomeScoreTens = Ascii(data[4]);
                    _sport.HomeScoreOnes = Ascii(data[5]);

                    _sport.GuestScoreHundreds = Ascii(data[6]);
                    _sport.GuestScoreTens = Ascii(data[7]);
                    _sport.GuestScoreOnes = Ascii(data[8]);

                    _sport.HomeTimeouts = Ascii(data[15]);
                    _sport.GuestTimeouts = Ascii(data[16]);
                    _sport.HomeFoulOnes = Ascii(data[17]);
                    _sport.GuestFoulOnes = Ascii(data[18]);
                    // Only an ASCII '1' at byte 19 gives home possession; any other value gives
                    // possession to the guest.
                    if (Ascii(data[19]) == '1')
                    {
                        _sport.HomePossession = '<';
                        _sport.GuestPossession = ' ';
                    }
                    else
                    {
                        _sport.HomePossession = ' ';
                        _sport.GuestPossession = '>';
                    }
                    break;
                case 0x11: //Shot Clock Data
                    // A blank at byte 3 means whole seconds from bytes 4 and 5. Otherwise byte 3
                    // is the ones digit and byte 5 is tenths, and byte 4 is not read.
                    if (Ascii(data[3]) == ' ')
                    {
                        _sport.ShotClockSecondTens = Ascii(data[4]);
                        _sport.ShotClockSecondOnes = Ascii(data[5]);
                        _sport.ShotClockTenthsSecond = ' ';
                    }
                    else
                    {
                        _sport.ShotClockSecondTens = ' ';
                        _sport.ShotClockSecondOnes = Ascii(data[3]);
                        _sport.ShotClockTenthsSecond = Ascii(data[5]);
                    }
                    break;
                case 0x07: //Timeout Announce Data
                    _sport.TimeoutClockSecondTens = Ascii(data[4]);
                    _sport.TimeoutClockSecondOnes = Ascii(data[5]);
                    break;
            }

            return _sport;
        }
    }
}
