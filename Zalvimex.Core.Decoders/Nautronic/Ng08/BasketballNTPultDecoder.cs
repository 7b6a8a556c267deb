/*
 * Decodes one framed NT Pult basketball packet, chosen by its first two bytes, into a single
 * Basketball object that is kept and returned on every call, so each packet updates only its own
 * fields and the rest keep earlier values. A second byte of 0x0c or 0x0d carries the game clock.
 * 0x28/0x00, 0x0a/0x12 and 0x0a/0x11 carry the shot clock. Short 0x0a/0x00 and 0x0a/0x03 frames
 * carry the home and guest scores, and 0x0a/0x05 and 0x0a/0x08 carry possession and the timeout
 * clock. The possession branches read the clock status left by the latest clock packet, so arrival
 * order affects the timeout display.
 */
namespace Zalvimex.Core.Decoders.Nautronic.Ng08
{
    using Zalvimex.Core.Decoders.Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>BasketballNTPult</summary>
    public class BasketballNTPultDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused across calls, so it accumulates the scoreboard state.
        /// </summary>
        private readonly Basketball _sport;

        /// <summary>Initializes a new instance of the <see cref="BasketballNTPultDecoder" /> class.</summary>
        public BasketballNTPultDecoder()
        {
            _sport = new Basketball();
        }

        /// <inheritdoc cref="IDecoder.Decode" />
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // Tested before the first byte, so any packet whose second byte is 0x0c or 0x0d stops
            // here; with a first byte other than 0x0a or 0x28 it changes nothing.
            if (packet[1] == 0x0c)
            {
                //if packet begins with 0x OA or 0x 28: the game clock.
                if (packet[0] == 0x0a || packet[0] == 0x28)
                {
                    // Status is 'S' when Bcd with argument 1 on byte 4 yields '2', otherwise 'R'.
                    _sport.InternalClockStatus = Bcd(packet[4], 1) == '2' ? 'S' : 'R';
                    // A Space seconds-ones digit in byte 5 marks the sub-minute layout: bytes 2, 3
                    // and 4 then hold seconds tens, ones and tenths, and the minutes are forced to
                    // '0'.
                    var sec = Bcd(packet[5]);
                    if (sec != Space)
                    {
                        //if sec not blank, game clock of 1 Min or more
                        _sport.ClockMinutesTens = Bcd(packet[2]);
                        _sport.ClockMinutesOnes = Bcd(packet[3]);
                        _sport.ClockSecondTens = Bcd(packet[4]);
                        _sport.ClockSecondOnes = sec;
                        _sport.ClockTenthsSecond = '0';
                        // ':' means minutes and seconds are shown, with tenths fixed at '0'.
                        _sport.ClockMode = ':';
                    }
                    else
                    {
                        //two thesth. of sec.
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Bcd(packet[2]);
                        _sport.ClockSecondOnes = Bcd(packet[3]);
                        _sport.ClockTenthsSecond = Bcd(packet[4]);
                        _sport.ClockMode = '.';
                    }
                }
            }
            else if (packet[1] == 0x0d)
            {
                //if packet begins with 0x OA or 0x 28: The game clock & internal clock status.
                if (packet[0] == 0x0a || packet[0] == 0x28)
                {
                    // In the 0x0d form the status flag sits in byte 3 instead of byte 4.
                    _sport.InternalClockStatus = Bcd(packet[3], 1) == '2' ? 'S' : 'R';
                    // A stopped clock only updates the status; all clock digits keep their
                    // previous values.
                    if (_sport.InternalClockStatus == 'S')
                    {
                    }
                    else
                    {
                        var sec = Bcd(packet[4]);
                        if (sec != Space)
                        {
                            //if sec not blank, game clock of 1 Min or more
                            _sport.ClockMinutesOnes = Bcd(packet[2]);
                            // This form has no minutes-tens byte, so ClockMinutesTens keeps
                            // whatever an earlier packet set.
                            _sport.ClockSecondTens = Bcd(packet[3]);
                            _sport.ClockSecondOnes = sec;
                            _sport.ClockTenthsSecond = '0';
                            _sport.ClockMode = ':';
                        }
                        else
                        {
                            //two thesth. of sec.
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            _sport.ClockSecondOnes = Bcd(packet[2]);
                            // ClockSecondTens is not written here and keeps its earlier value.
                            _sport.ClockTenthsSecond = Bcd(packet[3]);
                            _sport.ClockMode = '.';
                        }
                    }
                }
            }
            else if (packet[0] == 0x28 && packet[1] == 0x00)
            {
                //shot clock
                //Note: shot clock less than 5 secs is not supported.
                _sport.ShotClockSecondTens = Bcd(packet[2]);
                // None of the shot clock branches writes tenths.
                _sport.ShotClockSecondOnes = Bcd(packet[3]);
            }
            else if (packet[0] == 0x0a && packet[1] == 0x12)
            {
                _sport.ShotClockSecondTens = Bcd(packet[2]);
                _sport.ShotClockSecondOnes = Bcd(packet[3]);
            }
            else if (packet[0] == 0x0a && packet[1] == 0x11)
            {
                // Same digits as 0x0a/0x12 but shifted one byte: tens in byte 3, ones in byte 4.
                _sport.ShotClockSecondTens = Bcd(packet[3]);
                _sport.ShotClockSecondOnes = Bcd(packet[4]);
            }
            else
            {
                // Score frames are taken only when at most six bytes long; longer 0x0a frames with
                // these codes change nothing.
                if (packet[0] == 0x0a && packet.Length <= 6)
                {
                    if (packet[1] == 0x00 || packet[1] == 0x03 /* shorter version */ ) //Team totals
                    {
                        if (packet[1] == 0x00)
                        {
                            // NOTES: Home team
                            var hundredsBit = Bcd(packet[2], 1) == '2' ? '1' : Space; // 2nd col - bits 5, 6
                            _sport.HomeScoreHundreds = hundredsBit;
                            // Depends on the hundreds value set just above, so these two
                            // assignments must stay in this order.
                            _sport.HomeScoreTens = _sport.HomeScoreHundreds == Space ? BcdZeroBlank(packet[2]) : Bcd(packet[2]); // 2nd col - bits 1, 2, 3, 4
                            _sport.HomeScoreOnes = Bcd(packet[3]); // 3rd col
                        }
                        else if (packet[1] == 0x03)
                        {
                            // NOTES: Guest team
                            var hundredsBit = Bcd(packet[2], 1) == '2' ? '1' : Space; // 2nd col - bits 5, 6
                            _sport.GuestScoreHundreds = hundredsBit;
                            _sport.GuestScoreTens = _sport.GuestScoreHundreds == Space ? BcdZeroBlank(packet[2]) : Bcd(packet[2]); // 2nd col - bits 1, 2, 3, 4
                            _sport.GuestScoreOnes = Bcd(packet[3]); // 3rd col
                        }
                    }
                }
                // Not chained to the score check, but the second-byte codes differ, so at most one
                // of them applies.
                if (packet[0] == 0x0a && packet[1] == 0x05) // Home possession and timeout clock
                {
                    // Only the side named by this packet can show an arrow; the other side is
                    // cleared.
                    _sport.HomePossession = Bcd(packet[4], 1) == '2' ? '<' : Space;
                    _sport.GuestPossession = Space;
                    // Timeout digits are copied only when both seconds bytes decode to non-Space;
                    // otherwise the earlier timeout digits remain.
                    if (Bcd(packet[3]) != Space && Bcd(packet[4]) != Space)
                    {
                        _sport.TimeoutClockMinutesOnes = Bcd(packet[2]);
                        _sport.TimeoutClockSecondTens = Bcd(packet[3]);
                        _sport.TimeoutClockSecondOnes = Bcd(packet[4]);
                    }
                    // While the game clock runs, as recorded by the last clock packet, the timeout
                    // clock is blanked, overriding the digits just written.
                    if (_sport.InternalClockStatus == 'R')
                    {
                        _sport.TimeoutClockMinutesOnes = Space;
                        _sport.TimeoutClockSecondTens = Space;
                        _sport.TimeoutClockSecondOnes = Space;
                    }
                }
                else if (packet[0] == 0x0a && packet[1] == 0x08) // Guest possession and timeout clock
                {
                    _sport.HomePossession = Space;
                    _sport.GuestPossession = Bcd(packet[4], 1) == '2' ? '>' : Space;
                    if (Bcd(packet[3]) != Space && Bcd(packet[4]) != Space)
                    {
                        _sport.TimeoutClockMinutesOnes = Bcd(packet[2]);
                        _sport.TimeoutClockSecondTens = Bcd(packet[3]);
                        _sport.TimeoutClockSecondOnes = Bcd(packet[4]);
                    }
                    if (_sport.InternalClockStatus == 'R')
                    {
                        _sport.TimeoutClockMinutesOnes = Space;
                        _sport.TimeoutClockSecondTens = Space;
                        _sport.TimeoutClockSecondOnes = Space;
                    }
                }
            }
            // Packets that match no branch return the object unchanged apart from EventId.
            return _sport;
        }
    }
}
