/*
 * Turns one fixed-length Baybor packet into basketball scoreboard fields, using the type byte in
 * packet[0] to choose which fields to update. Each type touches only its own group (clock and
 * possession, shot clock, scores, fouls, team names, horn), so a complete board builds up across
 * several packets. Digits are taken from fixed positions and converted one byte at a time with
 * Ascii.
 */
namespace Zalvimex.Core.Decoders.Baybor.Main
{
    using System.Text;

    using Contracts;
    using Utilities;

    public class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// One Basketball object is reused and returned by every Decode call. Fields not set by the
        /// current packet keep their last values, and callers receive the same reference each time.
        /// </summary>
        readonly Basketball _sport = new Basketball();

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            switch (packet[0])
            {
                // Type 128 carries the game clock, possession arrows and timeouts. If packet[4] is
                // neither ':' nor blank, the clock fields keep their previous values.
                case 128:
                    if (packet[4] == 58) // :
                    {
                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = Ascii(packet[2]);
                        _sport.ClockMinutesOnes = Ascii(packet[3]);
                        _sport.ClockSecondTens = Ascii(packet[5]);
                        _sport.ClockSecondOnes = Ascii(packet[6]);
                        _sport.ClockTenthsSecond = '0';
                    }
                    else if (packet[4] == 32) // blank
                    {
                        // A blank separator means seconds and tenths: bytes '4','5',' ','6' at
                        // indexes 2 to 5 give minutes 00, seconds 45 and tenths 6.
                        _sport.ClockMode = '.';
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Ascii(packet[2]);
                        _sport.ClockSecondOnes = Ascii(packet[3]);
                        _sport.ClockTenthsSecond = Ascii(packet[5]);
                    }

                    // The home marker at index 7 is checked first, so if both sides carry 'p' only
                    // home possession is shown.
                    if (packet[7] == 112) // p
                    {
                        _sport.HomePossession = '<';
                        _sport.GuestPossession = ' ';
                    }
                    else if (packet[9] == 112) // p
                    {
                        _sport.HomePossession = ' ';
                        _sport.GuestPossession = '>';
                    }
                    else
                    {
                        _sport.HomePossession = ' ';
                        _sport.GuestPossession = ' ';
                    }

                    if (packet[8] == 64) // @
                    {
                        _sport.HomeTimeouts = ' ';
                    }
                    else
                    {
                        // Any converted value other than 65 ('A') or 66 ('B') maps to '3'.
                        var timeout = Ascii(packet[8]);
                        _sport.HomeTimeouts = timeout == 65 ? '1' : (timeout == 66 ? '2' : '3'); // A, B, C
                    }

                    if (packet[10] == 64) // @
                    {
                        _sport.GuestTimeouts = ' ';
                    }
                    else
                    {
                        var timeout = Ascii(packet[10]);
                        _sport.GuestTimeouts = timeout == 65 ? '1' : (timeout == 66 ? '2' : '3'); // A, B, C
                    }
                    break;
                case 129:
                    // A blank or '1' in packet[1] selects whole seconds from indexes 2 and 3, and
                    // '2' or '3' selects seconds and tenths. Any other value leaves the shot clock
                    // digits untouched.
                    if (packet[1] == 32 || packet[1] == 49) // blank or 1
                    {
                        _sport.ShotClockSecondTens = Ascii(packet[2]);
                        _sport.ShotClockSecondOnes = Ascii(packet[3]);
                        _sport.ShotClockTenthsSecond = ' ';
                    }
                    else if (packet[1] == 50 || packet[1] == 51) // 2 or 3
                    {
                        _sport.ShotClockSecondTens = ' ';
                        _sport.ShotClockSecondOnes = Ascii(packet[2]);
                        _sport.ShotClockTenthsSecond = Ascii(packet[3]);
                    }
                    // A '1' at index 9 gives 'R'; every other value gives 'S'.
                    _sport.PlayClockStatusInternal = packet[9] == 49 ? 'R' : 'S'; // Start : Reset
                    break;
                case 130:
                    _sport.HomeScoreHundreds = Ascii(packet[1]);
                    _sport.HomeScoreTens = Ascii(packet[2]);
                    _sport.HomeScoreOnes = Ascii(packet[3]);
                    _sport.GuestScoreHundreds = Ascii(packet[4]);
                    _sport.GuestScoreTens = Ascii(packet[5]);
                    _sport.GuestScoreOnes = Ascii(packet[6]);
                    // 'B' (66) at index 7 marks the home bonus and at index 9 the guest bonus; the
                    // period digit sits between them at index 8.
                    _sport.HomeBonus = packet[7] == 66 ? 'B' : ' ';
                    _sport.GuestBonus = packet[9] == 66 ? 'B' : ' ';
                    _sport.Period = Ascii(packet[8]);
                    break;
                case 131:
                    _sport.HomeFoulTens = Ascii(packet[7]);
                    _sport.HomeFoulOnes = Ascii(packet[8]);
                    _sport.GuestFoulTens = Ascii(packet[9]);
                    _sport.GuestFoulOnes = Ascii(packet[10]);
                    // The fouling player's number and that player's foul count come in the same
                    // packet as both teams' foul totals.
                    _sport.FoulPlayerTens = Ascii(packet[2]);
                    _sport.FoulPlayerOnes = Ascii(packet[3]);
                    _sport.FoulPlayerNumberOfFouls = Ascii(packet[6]);
                    break;
                case 146:
                    _sport.HomeTeamName = GetTeamName(packet);
                    break;
                case 147:
                    _sport.GuestTeamName = GetTeamName(packet);
                    break;
                case 148:
                    _sport.Horn = (packet[1] == 49 || packet[4] == 49) ? 'H' : ' '; // 1s
                    break;
            }

            return _sport;
        }

        /// <summary>
        /// Converts every byte after the type byte, so a 14-byte name packet from BayborProtocol
        /// yields 13 characters, padding included.
        /// </summary>
        private static string GetTeamName(byte[] packet)
        {
            var sb = new StringBuilder();
            for (var i = 1; i <= (packet.Length - 1); i++)
            {
                sb.Append(Ascii(packet[i]));
            }
            return sb.ToString();
        }
    }
}
