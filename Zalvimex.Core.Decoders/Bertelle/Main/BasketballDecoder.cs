/*
 * Decodes colon-delimited Bertelle frames into basketball fields. It dispatches on the code in
 * packet[1] and confirms it with packet[2] and packet[3]. The 0x50 frame carries clock, scores,
 * fouls and period, and the 0x54 frame carries the shot clock; any other frame only sets EventId.
 * Index 0 of each packet holds the opening colon, because BertelleProtocol slices from it.
 */
namespace Zalvimex.Core.Decoders.Bertelle.Main
{
    using Contracts;
    using Utilities;

    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused across calls, so each frame updates only its own fields and the rest persist.
        /// </summary>
        readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }


        // All sports scoreboard have the same format info.  It's just that we chose
        // to pull separate data out depending on the sport and what was required for
        // on-screen position.
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            int ck = packet[1];
            switch (ck)
            {
                case 80: /*hex 50 code for basketball clock related data */
                    if (packet[2] == 87 && packet[3] == 16) /*second part of code code for clock realted part */
                    {
                        // A 15 in packet[8] switches to seconds and tenths. Otherwise minutes and
                        // seconds are read with the most significant digit at the highest index,
                        // 11 down to 8.
                        if (packet[8] != 15)
                        {
                            _sport.ClockMode = ':';
                            _sport.ClockMinutesTens = AsciiDigitOrBlank(packet[11]);
                            _sport.ClockMinutesOnes = AsciiDigitOrBlank(packet[10]);
                            _sport.ClockSecondTens = AsciiDigitOrBlank(packet[9]);
                            _sport.ClockSecondOnes = AsciiDigitOrBlank(packet[8]);
                            _sport.ClockTenthsSecond = '0';
                        }
                        else
                        {
                            _sport.ClockMode = '.';
                            _sport.ClockMinutesTens = ' ';
                            _sport.ClockMinutesOnes = ' ';
                            _sport.ClockSecondTens = AsciiDigitOrBlank(packet[11]);
                            _sport.ClockSecondOnes = AsciiDigitOrBlank(packet[10]);
                            _sport.ClockTenthsSecond = AsciiDigitOrBlank(packet[9]);
                        }
                        // The hundreds digits come from index 7 (home) and index 6 (guest), apart
                        // from the tens and ones pairs at 14-15 and 12-13.
                        _sport.HomeScoreHundreds = AsciiDigitOrBlank(packet[7]);
                        _sport.HomeScoreTens = AsciiDigitOrBlank(packet[14]);
                        _sport.HomeScoreOnes = AsciiDigitOrBlank(packet[15]);
                        _sport.GuestScoreHundreds = AsciiDigitOrBlank(packet[6]);
                        _sport.GuestScoreTens = AsciiDigitOrBlank(packet[12]);
                        _sport.GuestScoreOnes = AsciiDigitOrBlank(packet[13]);
                        _sport.HomeFoulTens = AsciiDigitOrBlank(packet[17]);
                        _sport.HomeFoulOnes = AsciiDigitOrBlank(packet[16]);
                        _sport.GuestFoulTens = AsciiDigitOrBlank(packet[19]);
                        _sport.GuestFoulOnes = AsciiDigitOrBlank(packet[18]);
                        // The period changes only when packet[5] is even: 0x34 gives (4 / 2) |
                        // 0x30 = 0x32, the ASCII code for '2'. An odd value such as 0x33 keeps the
                        // previous period.
                        _sport.Period = (packet[5] % 2) == 0 ? AsciiDigitOrBlank((byte)(((packet[5] & 0x0f) / 2) | 0x30)) : _sport.Period;
                    }
                    break;
                case 84: /*hex 54 code to 24 seconds 24 seconds shotclock */
                    if (packet[2] == 87 && packet[3] == 4) /* second part of code code for shotclock */
                    {
                        _sport.ShotClockSecondTens = AsciiDigitOrBlank(packet[4]);
                        _sport.ShotClockSecondOnes = AsciiDigitOrBlank(packet[5]);
                    }
                    break;
            }

            return _sport;
        }
    }
}
