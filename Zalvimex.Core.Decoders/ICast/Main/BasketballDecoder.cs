/*
 * Turns one semicolon-separated ICast text packet into basketball scoreboard state. Decode splits
 * the ASCII text on ';' and switches on each field's position. It writes digit characters into a
 * single Basketball instance that lives as long as the decoder, so a field that has an unexpected
 * length keeps the value from the previous packet. Field 10's timeout switch is stored in
 * _timeoutRunning before field 11 is reached, and field 11 is read only while that switch is on.
 * Fields 12 and 13 and any past 13 change nothing.
 */
using System;
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ICast.Main
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused and returned on every call, so callers get the same object each time and its
        /// values carry over between packets.
        /// </summary>
        private readonly Basketball _sport;

        /// <summary>
        /// Set from field 10; while false, field 11 is skipped and the timeout clock stays as field
        /// 10 blanked it.
        /// </summary>
        private bool _timeoutRunning;

        public BasketballDecoder() => _sport = new Basketball();

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            // ASCII decoding gives one character per byte; ICastProtocol's FramePackage checks for
            // exactly 14 fields, indices 0 to 13, before decoding.
            var x = Encoding.ASCII.GetString(packet).Split(';');
            var i = 0;
            foreach (var val in x)
            {
                switch (i)
                {

                    case 12: // Unknow variable
                    case 13: // Unknow variable
                        break;

                    case 0: // Clock
                        // Colon form is minutes and seconds: "5:23" gives minutes tens ' ',
                        // minutes ones '5', seconds '2' and '3', and no tenths. The part after the
                        // colon must have two characters, or the indexing throws.
                        if (val.Contains(":"))
                        {
                            _sport.ClockMode = ':';
                            var clock = val.Split(':');
                            _sport.ClockMinutesTens = clock[0].Length == 2 ? clock[0][0] : ' ';
                            _sport.ClockMinutesOnes = clock[0].Length == 2 ? clock[0][1] : clock[0][0];
                            _sport.ClockSecondTens = clock[1][0];
                            _sport.ClockSecondOnes = clock[1][1];
                            _sport.ClockTenthsSecond = ' ';
                        }
                        else if (val.Contains("."))
                        {
                            // Dot form is seconds and tenths under a minute: "8.4" gives seconds '
                            // ' and '8', tenths '4', and blank minutes. A value with neither
                            // separator leaves the clock unchanged.
                            _sport.ClockMode = '.';
                            var clock = val.Split('.');
                            _sport.ClockMinutesTens = ' ';
                            _sport.ClockMinutesOnes = ' ';
                            _sport.ClockSecondTens = clock[0].Length == 2 ? clock[0][0] : ' ';
                            _sport.ClockSecondOnes = clock[0].Length == 2 ? clock[0][1] : clock[0][0];
                            _sport.ClockTenthsSecond = clock[1][0];
                        }
                        break;

                    case 1: // Home score
                        // Scores are right-aligned with space padding: "7" becomes ' ', ' ', '7'
                        // and "105" becomes '1', '0', '5'. An empty or longer value keeps the
                        // previous digits.
                        if (val.Length == 1)
                        {
                            _sport.HomeScoreHundreds = ' ';
                            _sport.HomeScoreTens = ' ';
                            _sport.HomeScoreOnes = val[0];
                        }
                        else if (val.Length == 2)
                        {
                            _sport.HomeScoreHundreds = ' ';
                            _sport.HomeScoreTens = val[0];
                            _sport.HomeScoreOnes = val[1];
                        }
                        else if (val.Length == 3)
                        {
                            _sport.HomeScoreHundreds = val[0];
                            _sport.HomeScoreTens = val[1];
                            _sport.HomeScoreOnes = val[2];
                        }
                        break;

                    case 2: // Visitor score
                        // Same layout and length rules as the home score.
                        if (val.Length == 1)
                        {
                            _sport.GuestScoreHundreds = ' ';
                            _sport.GuestScoreTens = ' ';
                            _sport.GuestScoreOnes = val[0];
                        }
                        else if (val.Length == 2)
                        {
                            _sport.GuestScoreHundreds = ' ';
                            _sport.GuestScoreTens = val[0];
                            _sport.GuestScoreOnes = val[1];
                        }
                        else if (val.Length == 3)
                        {
                            _sport.GuestScoreHundreds = val[0];
                            _sport.GuestScoreTens = val[1];
                            _sport.GuestScoreOnes = val[2];
                        }
                        break;

                    case 3: // Period
                        // Period and both timeout counts accept only a single character; anything
                        // else keeps the old value.
                        if (val.Length == 1)
                        {
                            _sport.Period = val[0];
                        }

                        break;

                    case 4: // Home Timeouts left
                        if (val.Length == 1)
                        {
                            _sport.HomeTimeouts = val[0];
                        }

                        break;

                    case 5: // Visitor Timeouts left
                        if (val.Length == 1)
                        {
                            _sport.GuestTimeouts = val[0];
                        }

                        break;

                    case 6: // Home fouls
                        // Fouls pad to two places: "4" gives ' ', '4'. Values of three or more
                        // characters are ignored.
                        if (val.Length == 1)
                        {
                            _sport.HomeFoulTens = ' ';
                            _sport.HomeFoulOnes = val[0];
                        }
                        else if (val.Length == 2)
                        {
                            _sport.HomeFoulTens = val[0];
                            _sport.HomeFoulOnes = val[1];
                        }
                        break;

                    case 7: // Visitor fouls
                        if (val.Length == 1)
                        {
                            _sport.GuestFoulTens = ' ';
                            _sport.GuestFoulOnes = val[0];
                        }
                        else if (val.Length == 2)
                        {
                            _sport.GuestFoulTens = val[0];
                            _sport.GuestFoulOnes = val[1];
                        }
                        break;

                    case 8: // Alternating arrow
                        // "1" points the arrow home with '<', "2" points it to the guest with '>',
                        // and "0" clears both; any other text keeps the current arrow.
                        if (val == "0")
                        {
                            _sport.HomePossession = ' ';
                            _sport.GuestPossession = ' ';
                        }
                        else if (val == "1")
                        {
                            _sport.HomePossession = '<';
                            _sport.GuestPossession = ' ';
                        }
                        else if (val == "2")
                        {
                            _sport.HomePossession = ' ';
                            _sport.GuestPossession = '>';
                        }
                        break;

                    case 9: // Shot clock
                        // Accepts "4.2" (seconds ' ', '4', tenths '2'), "24" or "7". A dot value
                        // needs a character after the dot.
                        if (val.Contains("."))
                        {
                            var shotClock = val.Split('.');
                            _sport.ShotClockSecondTens = shotClock[0].Length == 2 ? shotClock[0][0] : ' ';
                            _sport.ShotClockSecondOnes = shotClock[0].Length == 2 ? shotClock[0][1] : shotClock[0][0];
                            _sport.ShotClockTenthsSecond = shotClock[1][0];
                        }
                        else if (val.Length == 2)
                        {
                            _sport.ShotClockSecondTens = val[0];
                            _sport.ShotClockSecondOnes = val[1];
                            _sport.ShotClockTenthsSecond = ' ';
                        }
                        else if (val.Length == 1)
                        {
                            _sport.ShotClockSecondTens = ' ';
                            _sport.ShotClockSecondOnes = val[0];
                            _sport.ShotClockTenthsSecond = ' ';
                        }
                        break;

                    case 10: // Timeout switch
                        // Only the exact text "0" turns the timeout off and blanks its clock; any
                        // other value, the empty string included, turns it on.
                        if (val == "0")
                        {
                            _timeoutRunning = false;
                            _sport.TimeoutClockMinutesOnes = ' ';
                            _sport.TimeoutClockSecondTens = ' ';
                            _sport.TimeoutClockSecondOnes = ' ';
                        }
                        else
                        {
                            _timeoutRunning = true;
                        }
                        break;

                    case 11: // Timeout clock
                        // Field 10 of the same packet is handled earlier in this loop, so the flag
                        // matches the current packet.
                        if (_timeoutRunning)
                        {
                            // "1:00" gives minutes '1' and seconds '0', '0'; only the first
                            // character before the colon is read.
                            if (val.Contains(':'.ToString()))
                            {
                                var timeoutClock = val.Split(':');
                                _sport.TimeoutClockMinutesOnes = timeoutClock[0][0];
                                _sport.TimeoutClockSecondTens = timeoutClock[1][0];
                                _sport.TimeoutClockSecondOnes = timeoutClock[1][1];
                            }
                            else
                            {
                                // Without a colon the value is seconds only: "45" gives ' ', '4',
                                // '5', and "9" gives ' ', ' ', '9'.
                                _sport.TimeoutClockMinutesOnes = ' ';
                                if (val.Length == 2)
                                {
                                    _sport.TimeoutClockSecondTens = val[0];
                                    _sport.TimeoutClockSecondOnes = val[1];
                                }
                                else if (val.Length == 1)
                                {
                                    _sport.TimeoutClockSecondTens = ' ';
                                    _sport.TimeoutClockSecondOnes = val[0];
                                }
                            }
                        }
                        break;
                }
                i++;
            }
            // Returns the shared instance, not a copy.
            return _sport;
        }
    }
}
