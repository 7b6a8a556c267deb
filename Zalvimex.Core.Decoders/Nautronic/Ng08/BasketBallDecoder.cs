namespace Zalvimex.Core.Decoders.Nautronic.Ng08
{
    using Zalvimex.Core.Decoders.Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>BasketBallDecoder for the NG08 device using packet1.</summary>
    public class BasketBallDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        /// <summary>
        /// This is set by the timeout indicator packet, but nothing in this decoder reads it back.
        /// </summary>
        private bool _onTimeout;

        /// <summary>
        /// This carries the shot-clock mode from a 0x11 or 0x28/0x00 packet to the next 0x12
        /// packet, so packet order matters.
        /// </summary>
        private bool _ShotClockLessThanFiveSecs;

        /// <summary>Initializes a new instance of the <see cref="BasketBallDecoder" /> class.</summary>
        public BasketBallDecoder()
        {
            _sport = new Basketball();
        }

        /// <inheritdoc cref="IDecoder.Decode" />
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            if (packet[1] == 0x0c)
            {
                //if packet begins with 0x OA or 0x 28: the game clock.
                if (packet[0] == 0x0a || packet[0] == 0x28)
                {
                    _sport.InternalClockStatus = Bcd(packet[4], 1) == '2' ? 'S' : 'R';
                    var min2 = Bcd(packet[2], 1) == '2';
                    var sec2 = Bcd(packet[5], 1) == '2';
                    // When either digit byte carries the '2' flag in its upper part, the packet is
                    // ignored and the previous clock stays on display.
                    if (!min2 && !sec2)
                    {
                        var sec1 = Bcd(packet[5]);
                        // A blank seconds-ones digit marks under one minute. The same four bytes
                        // are then read as seconds tens, seconds ones and tenths, with '.' as the
                        // separator.
                        if (sec1 != Space)
                        {
                            //if sec1 not blank, game clock of 1 Min or more
                            _sport.ClockMinutesTens = Bcd(packet[2]);
                            _sport.ClockMinutesOnes = Bcd(packet[3]);
                            _sport.ClockSecondTens = Bcd(packet[4]);
                            _sport.ClockSecondOnes = sec1;
                            _sport.ClockTenthsSecond = '0';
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
            }
            else if (packet[1] == 0x0d)
            {
                //if packet begins with 0x OA or 0x 28: The game clock & internal clock status.
                if (packet[0] == 0x0a || packet[0] == 0x28)
                {
                    _sport.InternalClockStatus = Bcd(packet[3], 1) == '2' ? 'S' : 'R';
                    // When the clock is stopped, the clock digits are left as they were and only
                    // the status is updated.
                    if (_sport.InternalClockStatus == 'S')
                    {
                    }
                    else
                    {
                        var sec1 = Bcd(packet[4]);
                        if (sec1 != Space)
                        {
                            //Game clock of 1 Min or more
                            _sport.ClockMinutesOnes = Bcd(packet[2]);
                            _sport.ClockSecondTens = Bcd(packet[3]);
                            _sport.ClockSecondOnes = sec1;
                            _sport.ClockTenthsSecond = '0';
                            _sport.ClockMode = ':';
                        }
                        else
                        {
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            // In the tenths form the seconds tens is not set here and keeps its
                            // previous value.
                            _sport.ClockSecondOnes = Bcd(packet[2]);
                            _sport.ClockTenthsSecond = Bcd(packet[3]);
                            _sport.ClockMode = '.';
                        }
                    }
                }
            }
            else if (packet[0] == 0x0a && packet[1] == 0x11)
            {
                //shot clock
                AddShotClock(packet, 2, 3);
            }
            else if (packet[0] == 0x28 && packet[1] == 0x00)
            { // If packet begins with 0x28 and 0x00, just get shot clock seconds, without partial.
                AddShotClock(packet, 4, 2);
            }
            else if (packet[0] == 0x0a && packet[1] == 0x12)
            {
                AddPartialShotclock(packet);
            }
            else if (packet[0] == 0x0a && packet[1] == 0x00 && packet.Length > 6) // Packet with team totals without bonus
            {
                _sport.Period = Bcd(packet[4]);

                //Home score
                var hundredsOngHome = Bcd(packet[2], 1) == '2' ? '1' : Space;
                _sport.HomeScoreHundreds = hundredsOngHome;
                _sport.HomeScoreTens = Bcd(packet[2]);
                _sport.HomeScoreOnes = Bcd(packet[3]);

                //Guest score
                var hundredsOngGuest = Bcd(packet[5], 1) == '2' ? '1' : Space;
                _sport.GuestScoreHundreds = hundredsOngGuest;
                _sport.GuestScoreTens = Bcd(packet[5]);
                _sport.GuestScoreOnes = Bcd(packet[6]);
            }
            else if (packet[0] == 0x03 && packet[1] == 0x05 && packet[2] == 0x0A && packet[3] == 0x05) // Packet with team totals and bonus (Shorter packet version)
            {
                // Byte 4 picks the team, 0 for home and 1 for guest. The length check guards the
                // reads of bytes 11 and 12.
                if (packet[4] == 0 && packet.Length > 13) // Team 1 (Home)
                {
                    // Leading zeros are blanked, so 7 shows as "  7" and 105 shows as "105".
                    _sport.HomeScoreHundreds = Dec3(packet[11], 2) == Zero ? Space : Dec3(packet[11], 2);
                    _sport.HomeScoreTens = Dec3(packet[11], 2) == Zero && Dec3(packet[11], 1) == Zero ? Space : Dec3(packet[11], 1);
                    _sport.HomeScoreOnes = Dec3(packet[11], 0);
                    _sport.HomeFoulTens = Dec(packet[12], 1) == Zero ? Space : Dec(packet[12], 1);
                    _sport.HomeFoulOnes = Dec3(packet[12], 0);
                }
                else if (packet[4] == 1 && packet.Length > 13) // Team 2 (Guest)
                {
                    _sport.GuestScoreHundreds = Dec3(packet[11], 2) == Zero ? Space : Dec3(packet[11], 2);
                    _sport.GuestScoreTens = Dec3(packet[11], 2) == Zero && Dec3(packet[11], 1) == Zero ? Space : Dec3(packet[11], 1);
                    _sport.GuestScoreOnes = Dec3(packet[11], 0);
                    _sport.GuestFoulTens = Dec(packet[12], 1) == Zero ? Space : Dec(packet[12], 1);
                    _sport.GuestFoulOnes = Dec3(packet[12], 0);
                }
            }
            else if (packet[0] == 0x0a && packet[1] == 0x30) // Timeout clock indicator
            {
                if (packet[2] == 0x20)
                {
                    _onTimeout = true;
                }
                else if (packet[2] == 0x40)
                {
                    _onTimeout = false;
                }
            }
            return _sport;
        }

        /// <summary>Adds the shot clock.</summary>
        /// <param name="packet">The packet.</param>
        /// <param name="checkByteIndex">Index of the check byte.</param>
        /// <param name="shotClockStartIndex">Start index of the shot clock.</param>
        private void AddShotClock(byte[] packet, int checkByteIndex, int shotClockStartIndex)
        {
            // A check digit of '1' means under five seconds. The two data bytes are then read as
            // seconds ones and tenths, with the tens forced to '0'.
            if (Bcd(packet[checkByteIndex]) == '1')
            {
                // Shot clock less than 5 secs - show partial shot clock
                _sport.ShotClockSecondTens = '0';
                _sport.ShotClockSecondOnes = Bcd(packet[shotClockStartIndex]);
                _sport.ShotClockTenthsSecond = Bcd(packet[shotClockStartIndex + 1]);
                _ShotClockLessThanFiveSecs = true;
            }
            else
            {
                // Shot clock more than 5 secs - hide partial shot clock
                _sport.ShotClockSecondTens = Bcd(packet[shotClockStartIndex]);
                _sport.ShotClockSecondOnes = Bcd(packet[shotClockStartIndex + 1]);
                _ShotClockLessThanFiveSecs = false;
            }
        }

        /// <summary>
        /// Adds the partial shotclock if shotclock less than 5 secs otherwise hide the decimal point.
        /// </summary>
        /// <param name="packet">The packet.</param>
        private void AddPartialShotclock(byte[] packet)
        {
            var secOnes = Bcd(packet[2]);
            // This compares characters, so any ones digit above '2' is taken as the
            // seconds-and-tenths layout even if the last shot-clock packet did not flag under five
            // seconds.
            if (_ShotClockLessThanFiveSecs || secOnes > '2')
            {
                _sport.ShotClockSecondOnes = Bcd(packet[2]);
                _sport.ShotClockTenthsSecond = Bcd(packet[3]);
            }
            else
            {
                _sport.ShotClockSecondTens = Bcd(packet[2]);
                _sport.ShotClockSecondOnes = Bcd(packet[3]);
            }
        }
    }
}
