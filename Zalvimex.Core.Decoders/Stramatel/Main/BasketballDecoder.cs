/*
 * Decodes Stramatel basketball packets by the kind byte at packet[1]. Kind 51 carries the full
 * game state, kinds 56 and 55 carry home and guest player points, and kinds 119 and 98 carry the
 * home and guest team names at offset 6. Each kind writes only its own fields of the shared
 * Basketball object from BaseDecoder, and any other kind returns it unchanged. Lengths are not
 * checked, so a packet shorter than the offsets its kind reads throws IndexOutOfRangeException;
 * kind 51 reads up to packet[51] and needs 52 bytes.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    /// <summary>
    /// Basketball decode the data for Basketball
    /// </summary>
    /// <seealso cref="Zalvimex.Core.Decoders.Stramatel.Main.BaseDecoder&lt;Zalvimex.Core.Decoders.Contracts.Basketball&gt;" />
    /// <seealso cref="Zalvimex.Core.Decoders.Utilities.IDecoder" />
    internal class BasketballDecoder : BaseDecoder<Contracts.Basketball>, IDecoder
    {
        #region Methods

        #region Public methods

        /// <summary>
        /// Decodes the specified packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <returns></returns>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            switch (packet[1])
            {
                case 51:

                    // Byte 3 names the side in possession: 49 gives home '<', 50 gives guest '>',
                    // and any other value clears both.
                    if (packet[3] == 49)
                    {
                        _sport.HomePossession = '<';
                    }
                    else
                    {
                        _sport.HomePossession = ' ';
                    }

                    if (packet[3] == 50)
                    {
                        _sport.GuestPossession = '>';
                    }
                    else
                    {
                        _sport.GuestPossession = ' ';
                    }
                    SetClock(packet);

                    _sport.HomeScoreHundreds = Ascii(packet[8], true);
                    // The flag passed for the tens digit depends on the hundreds result: it is
                    // true only when the hundreds place came out as ' '.
                    _sport.HomeScoreTens = Ascii(packet[9], _sport.HomeScoreHundreds == ' ');
                    _sport.HomeScoreOnes = Ascii(packet[10], false);

                    _sport.GuestScoreHundreds = Ascii(packet[11], true);
                    _sport.GuestScoreTens = Ascii(packet[12], _sport.GuestScoreHundreds == ' ');
                    _sport.GuestScoreOnes = Ascii(packet[13], false);

                    _sport.Period = Ascii(packet[14]);
                    // Fouls carry one byte per team, so the tens place is always blank.
                    _sport.HomeFoulTens = ' ';
                    _sport.HomeFoulOnes = Ascii(packet[15], false);

                    _sport.GuestFoulTens = ' ';
                    _sport.GuestFoulOnes = Ascii(packet[16], false);

                    _sport.HomeTimeouts = Ascii(packet[17]);

                    _sport.GuestTimeouts = Ascii(packet[18]);

                    if(packet[19] == 49)
                    {
                        _sport.Horn = 'H';
                    }
                    else
                    {
                        _sport.Horn = ' ';
                    }

                    // Byte 20 is compared with 48: equal gives 'R', and anything else gives 'S'.
                    SetClockStatus(packet, 48);

                    _sport.TimeoutClockMinutesOnes = Ascii(packet[21]);
                    _sport.TimeoutClockSecondTens = Ascii(packet[46]);
                    _sport.TimeoutClockSecondOnes = Ascii(packet[47]);
                    //24sclocks

                    if ((packet[49] & 0x40) == 0x40)
                    {
                        // Bit 0x40 of byte 49 picks the layout. When it is set, tens are fixed at
                        // '0', byte 48 gives the seconds and the Bcd value of byte 49 gives the
                        // tenths; when it is clear, bytes 48 and 49 are tens and ones. Example:
                        // byte 49 = 0x45 has 0x45 & 0x40 = 0x40, so the first layout is used.
                        // Blank digits become '0' in both layouts.
                        var tensOfSecondsAs12S = Ascii(packet[48]);
                        var tensOfSecondAs12S = Bcd(packet[49]);

                        _sport.ShotClockSecondTens = '0';
                        _sport.ShotClockSecondOnes = char.IsWhiteSpace(tensOfSecondsAs12S) ? '0' : tensOfSecondsAs12S;
                        _sport.ShotClockTenthsSecond = char.IsWhiteSpace(tensOfSecondAs12S) ? '0' : tensOfSecondAs12S;
                    }
                    else // 14s clocks
                    {
                        var tensOfSsecondsAs14s = Ascii(packet[48]);
                        var secondsAs14s = Ascii(packet[49]);

                        _sport.ShotClockSecondTens = char.IsWhiteSpace(tensOfSsecondsAs14s) ? '0' : tensOfSsecondsAs14s;
                        _sport.ShotClockSecondOnes = char.IsWhiteSpace(secondsAs14s) ? '0' : secondsAs14s;
                    }

                    // Per-player foul digits are one byte each, at 22 to 26 for home and 34 to 38
                    // for guest.
                    _sport.HomePlayer1FoulNumber = Ascii(packet[22]);
                    _sport.HomePlayer2FoulNumber = Ascii(packet[23]);
                    _sport.HomePlayer3FoulNumber = Ascii(packet[24]);
                    _sport.HomePlayer4FoulNumber = Ascii(packet[25]);
                    _sport.HomePlayer5FoulNumber = Ascii(packet[26]);
                    _sport.GuestPlayer1FoulNumber  = Ascii(packet[34]);
                    _sport.GuestPlayer2FoulNumber = Ascii(packet[35]);
                    _sport.GuestPlayer3FoulNumber = Ascii(packet[36]);
                    _sport.GuestPlayer4FoulNumber = Ascii(packet[37]);
                    _sport.GuestPlayer5FoulNumber = Ascii(packet[38]);

                    // Byte 51 equal to 48 gives a running play clock 'R'; any other value gives
                    // 'S'.
                    if (packet[51] == 48)
                    {
                        _sport.PlayClockStatusInternal = 'R';
                    }
                    else
                    {
                        _sport.PlayClockStatusInternal = 'S';
                    }

                    break;
                case 56:// Home players points
                    // Each player's points are two bytes, tens then ones, at 22 to 31; the tens
                    // byte uses the same flagged conversion as the score hundreds.
                    _sport.HomePlayer1Points = $"{Ascii(packet[22], true)}{Ascii(packet[23])}";
                    _sport.HomePlayer2Points = $"{Ascii(packet[24], true)}{Ascii(packet[25])}";
                    _sport.HomePlayer3Points = $"{Ascii(packet[26], true)}{Ascii(packet[27])}";
                    _sport.HomePlayer4Points = $"{Ascii(packet[28], true)}{Ascii(packet[29])}";
                    _sport.HomePlayer5Points = $"{Ascii(packet[30], true)}{Ascii(packet[31])}";
                    break;
                case 55://Guest players points
                    _sport.GuestPlayer1Points = $"{Ascii(packet[22], true)}{Ascii(packet[23])}";
                    _sport.GuestPlayer2Points = $"{Ascii(packet[24], true)}{Ascii(packet[25])}";
                    _sport.GuestPlayer3Points = $"{Ascii(packet[26], true)}{Ascii(packet[27])}";
                    _sport.GuestPlayer4Points = $"{Ascii(packet[28], true)}{Ascii(packet[29])}";
                    _sport.GuestPlayer5Points = $"{Ascii(packet[30], true)}{Ascii(packet[31])}";
                    break;
                case 119:
                    // Names start at byte 6, so the packet needs at least 14 bytes; a name that is
                    // already present is kept.
                    SetHomeName(packet, 6);
                    break;
                case 98:
                    SetGuestName(packet, 6);
                    break;


            }

            return _sport;
        }

        #endregion

        #endregion

     
    }
}
