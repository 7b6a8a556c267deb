/*
 * Decodes Stramatel basketball packets into a Basketball object, using the type code in byte 1 to
 * choose what to read. Codes 0x33 and 0x34 carry the main state: possession, clock, three-digit
 * scores, period, team fouls, timeouts, horn, run state, timeout clock, shot clock, five foul
 * numbers per team and play-clock status. Codes 0x38 and 0x37 carry per-player points for home and
 * guest, and two more codes set the team names once. Every call returns the same object, so each
 * packet type updates only its own fields and leaves the rest as they were.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Shared
{
    internal class BasketballDecoder : BaseDecoder<Basketball>, IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            switch (packet[1])
            {
                case 0x33:
                case 0x34:
                    // Byte 3 decides possession: 0x31 gives home '<', 0x32 gives guest '>', and
                    // any other value blanks both arrows.
                    _sport.HomePossession = packet[3] == 0x31 ? '<' : ' ';
                    _sport.GuestPossession = packet[3] == 0x32 ? '>' : ' ';
                    SetClock(packet);

                    _sport.HomeScoreHundreds = Ascii(packet[8], true);
                    // The tens digit gets the same true flag as the hundreds digit, but only when
                    // the hundreds digit came out blank; if a hundreds digit is present, the flag
                    // is false.
                    _sport.HomeScoreTens = Ascii(packet[9], _sport.HomeScoreHundreds == ' ');
                    _sport.HomeScoreOnes = Ascii(packet[10]);

                    _sport.GuestScoreHundreds = Ascii(packet[11], true);
                    _sport.GuestScoreTens = Ascii(packet[12], _sport.GuestScoreHundreds == ' ');
                    _sport.GuestScoreOnes = Ascii(packet[13]);

                    _sport.Period = Ascii(packet[14]);

                    _sport.HomeFoulTens = ' ';
                    _sport.HomeFoulOnes = Ascii(packet[15]);
                    _sport.GuestFoulTens = ' ';
                    _sport.GuestFoulOnes = Ascii(packet[16]);

                    _sport.HomeTimeouts = Ascii(packet[17]);
                    _sport.GuestTimeouts = Ascii(packet[18]);

                    _sport.Horn = packet[19] == 0x31 ? 'H' : ' ';
                    SetClockStatus(packet, 0x30);

                    _sport.TimeoutClockMinutesOnes = Ascii(packet[21]);
                    _sport.TimeoutClockSecondTens = Ascii(packet[46]);
                    _sport.TimeoutClockSecondOnes = Ascii(packet[47]);

                    // When bit 0x40 of byte 49 is set, the shot clock switches to seconds and
                    // tenths. Byte 48 becomes the ones digit, byte 49 goes through Bcd for the
                    // tenths, and the tens are forced to '0'. Without the bit, bytes 48 and 49 are
                    // the tens and ones, and the tenths are blanked. In both branches a blank
                    // character is replaced by '0'.
                    if ((packet[49] & 0x40) == 0x40)
                    {
                        var c48 = Ascii(packet[48]);
                        var c49 = Bcd(packet[49]);
                        _sport.ShotClockSecondTens = '0';
                        _sport.ShotClockSecondOnes = Char.IsWhiteSpace(c48) ? '0' : c48;
                        _sport.ShotClockTenthsSecond = Char.IsWhiteSpace(c49) ? '0' : c49;
                    }
                    else
                    {
                        var c48 = Ascii(packet[48]);
                        var c49 = Ascii(packet[49]);
                        _sport.ShotClockSecondTens = Char.IsWhiteSpace(c48) ? '0' : c48;
                        _sport.ShotClockSecondOnes = Char.IsWhiteSpace(c49) ? '0' : c49;
                        _sport.ShotClockTenthsSecond = ' ';

                    }
                    // Home foul numbers come from bytes 22-26 and guest foul numbers from bytes
                    // 34-38.
                    _sport.HomePlayer1FoulNumber = Ascii(packet[22]);
                    _sport.HomePlayer2FoulNumber = Ascii(packet[23]);
                    _sport.HomePlayer3FoulNumber = Ascii(packet[24]);
                    _sport.HomePlayer4FoulNumber = Ascii(packet[25]);
                    _sport.HomePlayer5FoulNumber = Ascii(packet[26]);

                    _sport.GuestPlayer1FoulNumber = Ascii(packet[34]);
                    _sport.GuestPlayer2FoulNumber = Ascii(packet[35]);
                    _sport.GuestPlayer3FoulNumber = Ascii(packet[36]);
                    _sport.GuestPlayer4FoulNumber = Ascii(packet[37]);
                    _sport.GuestPlayer5FoulNumber = Ascii(packet[38]);

                    // Play-clock status reads byte 51 rather than byte 20, and 0x30 again means
                    // running.
                    _sport.PlayClockStatusInternal = packet[51] == 0x30 ? 'R' : 'S';
                    break;

                case 0x38:
                    // Each player's points use two bytes: a tens byte read with the true flag,
                    // then a ones byte, from 22/23 through 30/31. The guest packet 0x37 uses the
                    // same layout.
                    _sport.HomePlayer1Points = $"{Ascii(packet[22], true)}{Ascii(packet[23])}";
                    _sport.HomePlayer2Points = $"{Ascii(packet[24], true)}{Ascii(packet[25])}";
                    _sport.HomePlayer3Points = $"{Ascii(packet[26], true)}{Ascii(packet[27])}";
                    _sport.HomePlayer4Points = $"{Ascii(packet[28], true)}{Ascii(packet[29])}";
                    _sport.HomePlayer5Points = $"{Ascii(packet[30], true)}{Ascii(packet[31])}";
                    break;

                case 0x37:
                    _sport.GuestPlayer1Points = $"{Ascii(packet[22], true)}{Ascii(packet[23])}";
                    _sport.GuestPlayer2Points = $"{Ascii(packet[24], true)}{Ascii(packet[25])}";
                    _sport.GuestPlayer3Points = $"{Ascii(packet[26], true)}{Ascii(packet[27])}";
                    _sport.GuestPlayer4Points = $"{Ascii(packet[28], true)}{Ascii(packet[29])}";
                    _sport.GuestPlayer5Points = $"{Ascii(packet[30], true)}{Ascii(packet[31])}";
                    break;

                case 0x77:
                    SetHomeName(packet, 6);
                    break;

                case 0x62:
                    SetGuestName(packet, 6);
                    break;

                // These codes are accepted but change nothing, the same as any unlisted code.
                case 0x35:
                    break;
                case 0x36:
                    break;
            }

            return _sport;
        }
    }
}
