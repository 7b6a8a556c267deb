/*
 * Decodes Skorled basketball messages, whose byte 5 names the message kind, into one Basketball
 * object that builds up across calls. Kind 66 carries clocks, period, horn, scores, fouls,
 * possession, bonus, timeouts and timeout or run status. Kinds 67 and 69 carry a foul value and
 * two-character points for five home or guest players, and kinds 68 and 70 carry five
 * two-character values per team. Each kind rewrites only its own fields, so the returned object
 * mixes the latest data of every kind.
 */
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Skorled.Main
{
    /*------------------------------------------------------------------------
	 * Sport:	Basketball
	 * Vendor:	Skorled
	 *
	 * Description:
	 * ------------
	 * Protocol for basketball scoreboards.
	 *------------------------------------------------------------------------*/

    internal class BasketBallDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// This is shared, reused state: an unknown kind in byte 5 returns it unchanged apart from
        /// EventId and ClockMode.
        /// </summary>
        private readonly Basketball _sport;

        public BasketBallDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            // ClockMode is reset on every call, so a message of any kind other than 66 also
            // reports ':' even if the last clock was in tenths mode.
            _sport.ClockMode = ':';

            switch (packet[5])
            {
                case 66:
                    {
                        // A ':' (58) or space (32) at byte 12 means minutes and seconds are shown;
                        // any other value switches to seconds and tenths. For example, bytes 10,
                        // 11 and 13 holding '4', '5' and '3' give 0 minutes, seconds 4 and 5, and
                        // tenths 3.
                        if (packet[12] == 58 || packet[12] == 32)
                        {
                            _sport.ClockMode = ':';
                            _sport.ClockMinutesTens = Ascii(packet[10]);
                            _sport.ClockMinutesOnes = Ascii(packet[11]);
                            _sport.ClockSecondTens = Ascii(packet[13]);
                            _sport.ClockSecondOnes = Ascii(packet[14]);
                            _sport.ClockTenthsSecond = '0';
                        }
                        else
                        {
                            _sport.ClockMode = '.';
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            _sport.ClockSecondTens = Ascii(packet[10]);
                            _sport.ClockSecondOnes = Ascii(packet[11]);
                            _sport.ClockTenthsSecond = Ascii(packet[13]);
                        }

                        // Byte 17 selects the shot clock format. A space means whole seconds from
                        // bytes 15 and 16, and '.' (46) means seconds ones from byte 15 and tenths
                        // from byte 16; any other value leaves the shot clock as it was.
                        if (packet[17] == 32)
                        {
                            _sport.ShotClockSecondTens = Ascii(packet[15]);
                            _sport.ShotClockSecondOnes = Ascii(packet[16]);
                            _sport.ShotClockTenthsSecond = ' ';
                        }
                        else if (packet[17] == 46)
                        {
                            _sport.ShotClockSecondTens = ' ';
                            _sport.ShotClockSecondOnes = Ascii(packet[15]);
                            _sport.ShotClockTenthsSecond = Ascii(packet[16]);
                        }

                        _sport.Period = Ascii(packet[24]);

                        // Horn shows 'H' only when byte 8 is '8' (56).
                        if (packet[8] == 56)
                        {
                            _sport.Horn = 'H';
                        }
                        else
                        {
                            _sport.Horn = ' ';
                        }

                        _sport.HomeScoreHundreds = Ascii(packet[25]);
                        _sport.HomeScoreTens = Ascii(packet[26]);
                        _sport.HomeScoreOnes = Ascii(packet[27]);

                        _sport.HomeFoulTens = Ascii(packet[28]);
                        _sport.HomeFoulOnes = Ascii(packet[29]);

                        // Byte 30 packs possession and bonus into one character: above '8' means
                        // possession, '1' or '9' means bonus, and '2' or ':' means double bonus.
                        // So '9' yields possession plus bonus, ':' yields possession plus double
                        // bonus, and '1' yields bonus alone.
                        _sport.HomePossession = Ascii(packet[30]) > '8' ? '<' : ' ';
                        _sport.HomeBonus = Ascii(packet[30]) == '1' || Ascii(packet[30]) == '9' ? 'B' : ' ';
                        _sport.HomeDoubleBonus = Ascii(packet[30]) == '2' || Ascii(packet[30]) == ':' ? 'B' : ' ';

                        _sport.HomeTimeouts = Ascii(packet[31]);

                        _sport.GuestScoreHundreds = Ascii(packet[32]);
                        _sport.GuestScoreTens = Ascii(packet[33]);
                        _sport.GuestScoreOnes = Ascii(packet[34]);

                        _sport.GuestFoulTens = Ascii(packet[35]);
                        _sport.GuestFoulOnes = Ascii(packet[36]);

                        // Guest flags use the same encoding from byte 37, with the same '<' marker
                        // for possession.
                        _sport.GuestPossession = Ascii(packet[37]) > '8' ? '<' : ' ';
                        _sport.GuestBonus = Ascii(packet[37]) == '1' || Ascii(packet[37]) == '9' ? 'B' : ' ';
                        _sport.GuestDoubleBonus = Ascii(packet[37]) == '2' || Ascii(packet[37]) == ':' ? 'B' : ' ';

                        _sport.GuestTimeouts = Ascii(packet[38]);

                        // Byte 18 holds a status letter. G, H, g or h copy the timeout clock
                        // seconds from bytes 22 and 23; T sets the internal clock status to 'R'
                        // and t sets it to 'S'; any other letter changes nothing.
                        switch (Ascii(packet[18]))
                        {
                            case 'G':
                            case 'H':
                            case 'g':
                            case 'h':

                                _sport.TimeoutClockSecondTens = Ascii(packet[22]);
                                _sport.TimeoutClockSecondOnes = Ascii(packet[23]);
                                
                                break;

                            case 'T':
                                _sport.InternalClockStatus = 'R';
                                break;
                            case 't':
                                _sport.InternalClockStatus = 'S';
                                break;
                        }
                    }
                    break;
                case 67:
                    // Each home player takes three bytes, starting at byte 18: a foul value, then
                    // two points characters joined into a string. Player 5 therefore ends at byte
                    // 32.
                    _sport.HomePlayer1FoulNumber = Ascii(packet[18]);
                    _sport.HomePlayer1Points = $"{Ascii(packet[19])}{Ascii(packet[20])}";
                    _sport.HomePlayer2FoulNumber = Ascii(packet[21]);
                    _sport.HomePlayer2Points = $"{Ascii(packet[22])}{Ascii(packet[23])}";
                    _sport.HomePlayer3FoulNumber = Ascii(packet[24]);
                    _sport.HomePlayer3Points = $"{Ascii(packet[25])}{Ascii(packet[26])}";
                    _sport.HomePlayer4FoulNumber = Ascii(packet[27]);
                    _sport.HomePlayer4Points = $"{Ascii(packet[28])}{Ascii(packet[29])}";
                    _sport.HomePlayer5FoulNumber = Ascii(packet[30]);
                    _sport.HomePlayer5Points = $"{Ascii(packet[31])}{Ascii(packet[32])}";
                    break;

                case 68:
                    // Each of the five values is two consecutive characters, starting at byte 14.
                    _sport.HomePlayer1 = $"{Ascii(packet[14])}{Ascii(packet[15])}";
                    _sport.HomePlayer2 = $"{Ascii(packet[16])}{Ascii(packet[17])}";
                    _sport.HomePlayer3 = $"{Ascii(packet[18])}{Ascii(packet[19])}";
                    _sport.HomePlayer4 = $"{Ascii(packet[20])}{Ascii(packet[21])}";
                    _sport.HomePlayer5 = $"{Ascii(packet[22])}{Ascii(packet[23])}";
                    break;

                case 69:
                    // Same three-byte layout as kind 67, for the guest players.
                    _sport.GuestPlayer1FoulNumber = Ascii(packet[18]);
                    _sport.GuestPlayer1Points = $"{Ascii(packet[19])}{Ascii(packet[20])}";
                    _sport.GuestPlayer2FoulNumber = Ascii(packet[21]);
                    _sport.GuestPlayer2Points = $"{Ascii(packet[22])}{Ascii(packet[23])}";
                    _sport.GuestPlayer3FoulNumber = Ascii(packet[24]);
                    _sport.GuestPlayer3Points = $"{Ascii(packet[25])}{Ascii(packet[26])}";
                    _sport.GuestPlayer4FoulNumber = Ascii(packet[27]);
                    _sport.GuestPlayer4Points = $"{Ascii(packet[28])}{Ascii(packet[29])}";
                    _sport.GuestPlayer5FoulNumber = Ascii(packet[30]);
                    _sport.GuestPlayer5Points = $"{Ascii(packet[31])}{Ascii(packet[32])}";
                    break;

                case 70:
                    // Same two-byte layout as kind 68, for the guest side.
                    _sport.GuestPlayer1 = $"{Ascii(packet[14])}{Ascii(packet[15])}";
                    _sport.GuestPlayer2 = $"{Ascii(packet[16])}{Ascii(packet[17])}";
                    _sport.GuestPlayer3 = $"{Ascii(packet[18])}{Ascii(packet[19])}";
                    _sport.GuestPlayer4 = $"{Ascii(packet[20])}{Ascii(packet[21])}";
                    _sport.GuestPlayer5 = $"{Ascii(packet[22])}{Ascii(packet[23])}";
                    break;

            }

            return _sport;
        }
    }
}
