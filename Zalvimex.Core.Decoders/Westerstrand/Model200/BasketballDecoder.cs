/*
 * Decodes short command frames, each of which updates one part of the scoreboard, into a
 * Basketball object that persists between calls and is returned every time. Byte 4 names the
 * command and byte 5 usually names a sub-type. The switch updates either the clock, the shot
 * clock, a score, the possession or period, or the fouls, and leaves every other field as earlier
 * frames set it. An unknown command code changes nothing but the event id.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Westerstrand.Model200
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            int commandCode = packet[4];

            switch (commandCode)
            {
                case 33:
                    // When byte 9 is 32, bytes 6 to 8 hold seconds and tenths. Otherwise bytes 6
                    // to 9 hold minutes and seconds and tenths is '0', so digits "1234" read as
                    // 12:34.
                    if (packet[9] == 32)
                    {
                        _sport.ClockMode = '.';
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Ascii(packet[6]);
                        _sport.ClockSecondOnes = Ascii(packet[7]);
                        _sport.ClockTenthsSecond = Ascii(packet[8]);
                    }
                    else
                    {
                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = Ascii(packet[6]);
                        _sport.ClockMinutesOnes = Ascii(packet[7]);
                        _sport.ClockSecondTens = Ascii(packet[8]);
                        _sport.ClockSecondOnes = Ascii(packet[9]);
                        _sport.ClockTenthsSecond = '0';
                    }

                    break;

                case 36:

                    // Command 36 carries three payloads. Byte 5 of 32 means the shot clock. Byte 5
                    // of 36 with byte 10 of 67 repeats the game-clock layout of command 33. Byte 5
                    // of 36 with byte 10 of 32 is the timeout clock. Any other byte 5 changes
                    // nothing.
                    if (packet[5] == 32)
                    {              
                        // When byte 7 is 46, byte 6 gives a single seconds digit and byte 8 the
                        // tenths. Otherwise, a byte 8 that is not 32 makes bytes 6 and 8 the two
                        // seconds digits, skipping byte 7. A byte 8 of 32 leaves a single seconds
                        // digit from byte 6.
                        if (packet[7] == 46)
                        {
                            _sport.ShotClockSecondTens = ' ';
                            _sport.ShotClockSecondOnes = Ascii(packet[6]);
                            _sport.ShotClockTenthsSecond = Ascii(packet[8]);
                        }
                        else if (packet[8] != 32)
                        {
                            _sport.ShotClockSecondTens = Ascii(packet[6]);
                            _sport.ShotClockSecondOnes = Ascii(packet[8]);
                            _sport.ShotClockTenthsSecond = ' ';
                        }
                        else
                        {
                            _sport.ShotClockSecondTens = ' ';
                            _sport.ShotClockSecondOnes = Ascii(packet[6]);
                            _sport.ShotClockTenthsSecond = ' ';
                        }
                    }
                    else if (packet[5] == 36 && packet[10] == 67)
                    {
                        if (packet[9] == 32)
                        {
                            _sport.ClockMode = '.';
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            _sport.ClockSecondTens = Ascii(packet[6]);
                            _sport.ClockSecondOnes = Ascii(packet[7]);
                            _sport.ClockTenthsSecond = Ascii(packet[8]);
                        }
                        else
                        {
                            _sport.ClockMode = ':';
                            _sport.ClockMinutesTens = Ascii(packet[6]);
                            _sport.ClockMinutesOnes = Ascii(packet[7]);
                            _sport.ClockSecondTens = Ascii(packet[8]);
                            _sport.ClockSecondOnes = Ascii(packet[9]);
                            _sport.ClockTenthsSecond = '0';
                        }
                    }
                    else if (packet[5] == 36 && packet[10] == 32)
                    {
                        _sport.TimeoutClockSecondTens = Ascii(packet[6]);
                        _sport.TimeoutClockSecondOnes = Ascii(packet[7]);
                    }

                    break;

                case 38:
                    // Byte 5 picks the team: 33 for home and 41 for guest. When byte 8 is 32,
                    // bytes 6 and 7 hold a two-digit home score and the hundreds digit is blank.
                    if (packet[5] == 33)
                    {
                        if (packet[8] == 32)
                        {
                            _sport.HomeScoreHundreds = ' ';
                            _sport.HomeScoreTens = Ascii(packet[6]);
                            _sport.HomeScoreOnes = Ascii(packet[7]);
                        }
                        else
                        {
                            _sport.HomeScoreHundreds = Ascii(packet[6]);
                            _sport.HomeScoreTens = Ascii(packet[7]);
                            _sport.HomeScoreOnes = Ascii(packet[8]);
                        }
                    }
                    else if (packet[5] == 41)
                    {
                        // A space in byte 8 leaves bytes 6 and 7 as the guest score, as for home.
                        if (packet[8] == 32)
                        {
                            _sport.GuestScoreHundreds = ' ';
                            _sport.GuestScoreTens = Ascii(packet[6]);
                            _sport.GuestScoreOnes = Ascii(packet[7]);
                        }
                        else
                        {
                            _sport.GuestScoreHundreds = Ascii(packet[6]);
                            _sport.GuestScoreTens = Ascii(packet[7]);
                            _sport.GuestScoreOnes = Ascii(packet[8]);
                        }
                    }

                    break;

                case 37:
                    if (packet[5] == 34)
                    {
                        // Possession arrows change only for two exact pairs in bytes 6 and 7: 32
                        // then 56 points to the guest, and 56 then 32 points to the home team. Any
                        // other pair keeps the previous arrows.
                        if (packet[6] == 32 && packet[7] == 56)
                        {
                            _sport.HomePossession = ' ';
                            _sport.GuestPossession = '>';
                        }
                        else if (packet[6] == 56 && packet[7] == 32)
                        {
                            _sport.HomePossession = '<';
                            _sport.GuestPossession = ' ';
                        }
                    }
                    else if (packet[5] != 37)
                    {
                        // Any sub-code other than 34 and 37 is taken as the period, read from byte
                        // 6; sub-code 37 changes nothing.
                        _sport.Period = Ascii(packet[6]);
                    }

                    break;

                case 35:
                    // Byte 5 of 36 means guest fouls in bytes 6 and 7. Any other value is read as
                    // the home tens digit itself, with the ones digit in byte 6.
                    if (packet[5] == 36)
                    {
                        _sport.GuestFoulTens = Ascii(packet[6]);
                        _sport.GuestFoulOnes = Ascii(packet[7]);
                    }
                    else
                    {
                        _sport.HomeFoulTens = Ascii(packet[5]);
                        _sport.HomeFoulOnes = Ascii(packet[6]);
                    }
                    break;
            }

            return _sport;
        }
    }
}
