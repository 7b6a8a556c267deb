/*
 * Decodes hockey scoreboard packets into a single HockeyLacrosse object that is created in the
 * constructor and kept for the decoder's lifetime. Each call updates only the fields its page
 * carries and returns that same instance with earlier values intact. Byte 0 selects the page: 1
 * for the game clock, clock status and shot clock, 0x0C for scores and period, and 0x0B for shots
 * on goal. Any other page changes nothing but EventId. Digit and DigitNB are inherited from
 * DecoderCommon.
 */
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Hockey9405Decoder : DecoderCommon, IDecoder
    {
        private readonly HockeyLacrosse _sport;

        public Hockey9405Decoder()
        {
            _sport = new HockeyLacrosse();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Hockey;

            var page = packet[0];
            // The offset here is 7, so a check dataLength > n means packet[1] > n - 7. Page 1
            // therefore needs packet[1] >= 2 before it reads bytes 5 to 8.
            var dataLength = packet[1] + 7;
            switch (page)
            {
                case 1:
                    if (dataLength >= 9)
                    {
                        // A nonzero byte 8 selects ':', where bytes 5 to 8 are minutes and seconds
                        // and tenths is a space. A zero selects '.', where bytes 5 to 7 are
                        // seconds and tenths and the minutes are '0'.
                        _sport.ClockMode = packet[8] != 0 ? ':' : '.';

                        if (_sport.ClockMode == ':')
                        {
                            _sport.ClockMinutesTens = DigitNB(packet[5]);
                            _sport.ClockMinutesOnes = Digit(packet[6]);
                            _sport.ClockSecondTens = Digit(packet[7]);
                            _sport.ClockSecondOnes = Digit(packet[8]);
                            _sport.ClockTenthsSecond = ' ';
                        }
                        else
                        {
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            _sport.ClockSecondTens = DigitNB(packet[5]);
                            _sport.ClockSecondOnes = Digit(packet[6]);
                            _sport.ClockTenthsSecond = Digit(packet[7]);
                        }

                        if (dataLength > 11)
                        {
                            // Masking keeps only bit 0x40, so the status is always set to 'R' or
                            // 'S'.
                            switch (packet[11] & 0x40)
                            {
                                case 0x00: // Running
                                    _sport.InternalClockStatus = 'R';
                                    break;
                                case 0x40: // Stopped
                                    _sport.InternalClockStatus = 'S';
                                    break;
                            }
                        }

                        if (dataLength > 9)
                        {
                            // The shot clock digits are bytes 9 and 10.
                            _sport.ShotClockTens = Digit(packet[9]);
                        }

                        if (dataLength > 10)
                        {
                            _sport.ShotClockOnes = Digit(packet[10]);
                        }                       
                    }

                    break;
                // Score Bar
                case 0x0C:
                    // This requires packet[1] >= 7, which makes dataLength at least 14, so both
                    // score checks below always pass. The period at byte 20 still needs packet[1]
                    // >= 15.
                    if (packet[1] >= 7)
                    {
                        if (dataLength > 10)
                        {
                            var s = Digit(packet[10]);
                            // If the ones digit comes back as a space, both score digits are set
                            // to '0', so a blank score reads as 00. Otherwise the tens byte goes
                            // through DigitNB.
                            var isSNB = s == ' ';

                            _sport.HomeScoreTens = isSNB ? '0' : DigitNB(packet[9]);
                            _sport.HomeScoreOnes = isSNB ? '0' : s;
                        }

                        if (dataLength > 12)
                        {
                            var s = Digit(packet[12]);
                            var isSNB = s == ' ';

                            _sport.GuestScoreTens = isSNB ? '0' : DigitNB(packet[11]);
                            _sport.GuestScoreOnes = isSNB ? '0' : s;
                        }

                        if (dataLength > 21)
                        {
                            _sport.Period = Digit(packet[20]);
                        }
                    }

                    break;
                case 0x0B:
                    if (dataLength > 5)
                    {
                        // Home shots on goal are bytes 5 and 6, and guest shots are bytes 9 and
                        // 10.
                        _sport.HomeShotOnGoalTens = Digit(packet[5]);
                    }

                    if (dataLength > 6)
                    {
                        _sport.HomeShotOnGoalOnes = Digit(packet[6]);
                    }

                    if (dataLength > 9)
                    {
                        _sport.GuestShotOnGoalTens = Digit(packet[9]);
                    }

                    if (dataLength > 10)
                    {
                        _sport.GuestShotOnGoalOnes = Digit(packet[10]);
                    }

                    break;
            }

            return _sport;
        }
    }
}
