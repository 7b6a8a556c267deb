/*
 * Decodes Favero basketball packets into one Basketball object that is created once and reused on
 * every call. The first byte selects which fields a packet fills: 128 the game clock, possession
 * and timeouts, 129 the shot clock, 130 scores, bonus and period, 131 fouls, 146 and 147 the team
 * names, 148 the horn. Fields a packet does not carry keep the values left by earlier packets.
 */
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Favero.Main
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
            // A first byte not listed here sets only EventId and returns the object otherwise
            // unchanged.
            switch (packet[0])
            {
                case 128:
                    // Byte 4 picks the clock format. 58 gives minutes:seconds from bytes 2, 3, 5
                    // and 6 with tenths forced to '0'. 46 gives seconds.tenths with minutes forced
                    // to '0'. Any other value leaves the clock fields as they were.
                    if (packet[4] == 58)
                    {
                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = Ascii(packet[2]);
                        _sport.ClockMinutesOnes = Ascii(packet[3]);
                        _sport.ClockSecondTens = Ascii(packet[5]);
                        _sport.ClockSecondOnes = Ascii(packet[6]);
                        _sport.ClockTenthsSecond = '0';
                    }
                    else if (packet[4] == 46)
                    {
                        _sport.ClockMode = '.';
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Ascii(packet[2]);
                        _sport.ClockSecondOnes = Ascii(packet[3]);
                        _sport.ClockTenthsSecond = Ascii(packet[5]);
                    }

                    // Home is tested first, so when bytes 7 and 9 are both 112, only home
                    // possession is shown.
                    if (packet[7] == 112)
                    {
                        _sport.HomePossession = '<';
                        _sport.GuestPossession = ' ';
                    }
                    else if (packet[9] == 112)
                    {
                        _sport.HomePossession = ' ';
                        _sport.GuestPossession = '>';
                    }
                    else
                    {
                        _sport.HomePossession = ' ';
                        _sport.GuestPossession = ' ';
                    }

                    // 64 blanks the count, 'A' gives '1', 'B' gives '2', and any other value gives
                    // '3'; the guest count reads byte 10 the same way.
                    _sport.HomeTimeouts = packet[8] == 64 ? ' ' : Ascii(packet[8]) == 'A' ? '1' : Ascii(packet[8]) == 'B' ? '2' : '3';
                    _sport.GuestTimeouts = packet[10] == 64 ? ' ' : Ascii(packet[10]) == 'A' ? '1' : Ascii(packet[10]) == 'B' ? '2' : '3';
                    break;
                case 129:
                    // 0x20 or 0x31 puts whole seconds in bytes 2 and 3 and blanks the tenths; 0x32
                    // or 0x33 puts ones and tenths there. Any other value keeps the old shot
                    // clock, though the play clock status below is still updated.
                    if (packet[1] == 0x20 || packet[1] == 0x31)
                    {
                        _sport.ShotClockSecondTens = Ascii(packet[2]);
                        _sport.ShotClockSecondOnes = Ascii(packet[3]);
                        _sport.ShotClockTenthsSecond = ' ';
                    }
                    else if (packet[1] == 0x32 || packet[1] == 0x33)
                    {
                        _sport.ShotClockSecondTens = ' ';
                        _sport.ShotClockSecondOnes = Ascii(packet[2]);
                        _sport.ShotClockTenthsSecond = Ascii(packet[3]);
                    }
                    _sport.PlayClockStatusInternal = packet[9] == 49 ? 'R' : 'S';
                    break;
                case 130:
                    _sport.HomeScoreHundreds = Ascii(packet[1]);
                    _sport.HomeScoreTens = Ascii(packet[2]);
                    _sport.HomeScoreOnes = Ascii(packet[3]);
                    _sport.GuestScoreHundreds = Ascii(packet[4]);
                    _sport.GuestScoreTens = Ascii(packet[5]);
                    _sport.GuestScoreOnes = Ascii(packet[6]);
                    // Only the value 66 in byte 7 or byte 9 sets a bonus; the period digit sits
                    // between them at byte 8.
                    _sport.HomeBonus = packet[7] == 66 ? 'B' : ' ';
                    _sport.GuestBonus = packet[9] == 66 ? 'B' : ' ';
                    _sport.Period = Ascii(packet[8]);
                    break;
                case 131:
                    _sport.HomeFoulTens = Ascii(packet[7]);
                    _sport.HomeFoulOnes = Ascii(packet[8]);
                    _sport.GuestFoulTens = Ascii(packet[9]);
                    _sport.GuestFoulOnes = Ascii(packet[10]);
                    _sport.FoulPlayerTens = Ascii(packet[2]);
                    _sport.FoulPlayerOnes = Ascii(packet[3]);
                    _sport.FoulPlayerNumberOfFouls = Ascii(packet[6]);
                    break;
                // 146 and 147 are both in FaveroProtocol's 14-byte list, so GetTeamName yields 13
                // characters, from bytes 1 through 13.
                case 146:
                    _sport.HomeTeamName = GetTeamName(packet);
                    break;
                case 147:
                    _sport.GuestTeamName = GetTeamName(packet);
                    break;
                case 148:
                    // Both tests compare against 49, written once as a number and once as the char
                    // '1'; any other pair of values clears the horn.
                    _sport.Horn = packet[1] == 49 || packet[4] == '1' ? 'H' : ' ';
                    break;
            }

            return _sport;
        }
        /// <summary>
        /// Skips the kind byte at index 0 and appends every later byte through Ascii with no
        /// trimming, so the name is one character shorter than the packet.
        /// </summary>
        private static string GetTeamName(byte[] packet)
        {
            var sb = new StringBuilder();
            for (var i = 1; i <= packet.Length - 1; i++)
            {
                sb.Append(Ascii(packet[i]));
            }
            return sb.ToString();
        }
    }
}
