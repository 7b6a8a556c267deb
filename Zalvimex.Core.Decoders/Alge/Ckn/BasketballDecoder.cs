/*
 * Turns one framed scoreboard packet into basketball display fields on a single Basketball object
 * that lives as long as the decoder. Decode reads a type byte and sends the packet to one handler:
 * the clock-only handler, team names, fouls, or the combined clock, score and status packet. Every
 * other type leaves the object as it was. Each field sits at index _cknMode times a slot number,
 * so one slot map serves both byte-per-field packets and packets with a field in every other byte.
 * SetClocks is shared by the handlers that carry time. Values from earlier packets persist until a
 * later packet of the right type overwrites them.
 */
using System.Linq;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using StandardPropertyTypes = Zalvimex.Core.Decoders.Contracts.Basketball;

namespace Zalvimex.Core.Decoders.Alge.Ckn
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// One instance is reused for every packet, and Decode returns this same object. Callers
        /// therefore see fields accumulated from all packets decoded so far.
        /// </summary>
        private readonly StandardPropertyTypes _sport;
        /// <summary>
        /// Offset multiplier: slot n is read at packet[_cknMode * n]. For example, with 2 the
        /// period slot 10 in MainTimeScoreV2 is read at index 20.
        /// </summary>
        private readonly int _cknMode;

        /// <summary>
        /// packetMultiplier is stored without any check; a value of 0 would make every slot read
        /// index 0.
        /// </summary>
        public BasketballDecoder(int packetMultiplier)
        {
            _sport = new StandardPropertyTypes();
            _cknMode = packetMultiplier;
        }

        public Sport Decode(byte[] packet)
        {
            // Set on every call, including for types that decode nothing, so the returned object
            // is always tagged as basketball.
            _sport.EventId = EventType.Basketball;

            // The type byte is slot 2: index 2 with multiplier 1, index 4 with multiplier 2. A
            // packet shorter than that throws IndexOutOfRangeException out of Decode.
            var pType = packet[_cknMode * 2];
            switch (pType)
            {
                case 1:
                    #region case 1
                    // skip Packet: (contains info on packet structure a "config" packet.  useless to client)
                    break;
                #endregion case 1

                case 2:
                    #region case 2
                    // skip Packet: (contains info on packet structure a "config" packet.  useless to client)
                    break;
                #endregion case 2

                case 3:
                    #region case 3
                    // skip Packet: (contains info on packet structure a "config" packet.  useless to client)
                    break;
                #endregion case 3

                // Type 4 refreshes only the main, shot and timeout clocks; scores and fouls keep
                // their earlier values.
                case 4:      // 0x04
                    SetOnlyTimes(packet);
                    break;

                // Types 5 through 9, 11, 12 and 23 match a case but decode nothing, so the object
                // comes back unchanged apart from EventId.
                case 5:      // 0x05
                    #region case 5
                    break;
                #endregion case 5

                case 6:      // 0x06
                    #region case 6
                    break;
                #endregion case 6

                case 7:      // 0x07
                    #region case 7
                    break;
                #endregion case 7

                case 8:      // 0x08
                    #region case 8
                    break;
                #endregion case 8

                case 9:      // 0x09
                    #region case 9
                    break;
                #endregion case 9

                // Team names are read at fixed byte indices, not through the multiplier.
                case 10:     // 0x0A
                    SetTeamNames(packet);
                    break;

                case 11:     // 0x0B
                    #region case 11
                    break;
                #endregion case 11

                case 12:     // 0x0C 23 bits
                    #region case 12
                    break;
                #endregion case 12
                    
                // Type 13 updates the foul totals and the fouled-player fields from slots 3 to 6,
                // with no clocks or scores.
                case 13:     // 0x0D
                    SetFouls(packet);
                    break;

                // Type 22 is the full update: clocks, timeout clock, scores, period, status bits
                // and foul totals.
                case 22:     // 0x16
                    MainTimeScoreV2(packet);
                    break;

                case 23:     // 0x17
                    #region case 23
                    break;
                #endregion case 23

                // Unknown type bytes are ignored without error.
                default:
                    break;
            }

            // Returns the shared instance rather than a new one, so a later Decode call changes an
            // object the caller already holds.
            return _sport;
        }

        /// <summary>
        /// Runs SetClocks for slots 3 to 6, then reads the timeout clock at slot 7, scores at slots
        /// 8 and 9, period at slot 10, a packed status byte at slot 11 and foul totals at slots 12
        /// and 13. Unlike MainTimeScore it has a timeout-clock slot and no fouled-player slots. In
        /// the status byte, bits 7 and 3 are home and guest possession, bits 6 and 2 are home and
        /// guest bonus, and bits 5-4 and 1-0 are the two timeout counts. For example, 0xC5 gives
        /// '&lt;', home 'B', guest 'B', and timeout values 0 and 1.
        /// </summary>
        private void MainTimeScoreV2(byte[] packet)
        {
            SetClocks(packet);

            // Timeout Clock xx
            _sport.TimeoutClockSecondTens = Dec((byte)(packet[_cknMode * 7] & 0x7F), 1, 2);
            // Bit 7 is masked off for both digits, so only the low seven bits form the
            // timeout-clock value.
            _sport.TimeoutClockSecondOnes = Dec((byte)(packet[_cknMode * 7] & 0x7F), 0, 2);

            // Home Score xxx
            _sport.HomeScoreHundreds = Dec(packet[_cknMode * 8], 2, 3);
            // Only the hundreds digit keeps Dec's default zero handling; tens and ones pass
            // dashIfZero false.
            _sport.HomeScoreTens = Dec(packet[_cknMode * 8], 1, 3, dashIfZero: false);
            _sport.HomeScoreOnes = Dec(packet[_cknMode * 8], 0, 3, dashIfZero: false);

            // Guest Score xxx
            _sport.GuestScoreHundreds = Dec(packet[_cknMode * 9], 2, 3);
            _sport.GuestScoreTens = Dec(packet[_cknMode * 9], 1, 3, dashIfZero: false);
            _sport.GuestScoreOnes = Dec(packet[_cknMode * 9], 0, 3, dashIfZero: false);  

            // Period x
            _sport.Period = Dec(packet[_cknMode * 10], 0, 2);

            // Home Possession <
            _sport.HomePossession = Dec((byte)((packet[_cknMode * 11] & 0x80) >> 7), 0, 2) == '1' ? '<' : ' ';

            // Guest Possession >
            _sport.GuestPossession = Dec((byte)((packet[_cknMode * 11] & 0x08) >> 3), 0, 2) == '1' ? '>' : ' ';

            // Home Timeouts x
            _sport.HomeTimeouts = Dec((byte)((packet[_cknMode * 11] & 0x30) >> 4), 0, 2);

            // Guest Timeouts x
            _sport.GuestTimeouts = Dec((byte)(packet[_cknMode * 11] & 0x03), 0, 2);

            // Home Bonus B
            _sport.HomeBonus = Dec((byte)((packet[_cknMode * 11] & 0x40) >> 6), 0, 2) == '1' ? 'B' : ' ';

            // Guest Bonus B
            _sport.GuestBonus = Dec((byte)((packet[_cknMode * 11] & 0x04) >> 2), 0, 2) == '1' ? 'B' : ' ';

            // Home Total Fouls <
            _sport.HomeFoulTens = Dec(packet[_cknMode * 12], 1, 2);
            // As with the scores, only the leading digit keeps the default zero handling.
            _sport.HomeFoulOnes = Dec(packet[_cknMode * 12], 0, 2, dashIfZero: false);

            // Guest Total Fouls <
            _sport.GuestFoulTens = Dec(packet[_cknMode * 13], 1, 2);
            _sport.GuestFoulOnes = Dec(packet[_cknMode * 13], 0, 2, dashIfZero: false);
        }
                
        /// <summary>
        /// Reads slots 3 to 6 without touching clocks or scores. The fouled player's foul count in
        /// slot 6 is taken as a single ones digit.
        /// </summary>
        private void SetFouls(byte[] packet)
        {
            // Home Total Fouls <
            _sport.HomeFoulTens = Dec(packet[_cknMode * 3], 1, 2);
            _sport.HomeFoulOnes = Dec(packet[_cknMode * 3], 0, 2, dashIfZero: false);

            // Guest Total Fouls <
            _sport.GuestFoulTens = Dec(packet[_cknMode * 4], 1, 2);
            _sport.GuestFoulOnes = Dec(packet[_cknMode * 4], 0, 2, dashIfZero: false);

            // Fouled Player #?xx
            _sport.FoulPlayerTens = Dec(packet[_cknMode * 5], 1, 2);
            _sport.FoulPlayerOnes = Dec(packet[_cknMode * 5], 0, 2, dashIfZero: false);

            // Number of Fouls?x
            _sport.FoulPlayerNumberOfFouls = Dec(packet[_cknMode * 6], 0, 2, dashIfZero: false);
        }

        /// <summary>
        /// Takes two 8-byte runs at fixed indices and casts each byte straight to a char. Home is
        /// read from 3 to 10. a1 then becomes 3 + 8 + 4 = 15, so guest is read from 15 to 22,
        /// skipping four bytes between the names. Unlike the other handlers it ignores _cknMode,
        /// and a packet under 23 bytes makes GetRange throw ArgumentException.
        /// </summary>
        private void SetTeamNames(byte[] packet)
        {
            var a1 = 3;     // start sequence
            var a2 = 8;     // sequence length

            var list = packet.ToList();
            var nameBytes = list.GetRange(a1, a2);
            var nameChars = nameBytes.Select(x => (char)x).ToArray();
            char[] homeTeamName = nameChars;

            a1 = a1 + a2 + 4;
            nameBytes = list.GetRange(a1, a2);
            nameChars = nameBytes.Select(x => (char)x).ToArray();
            char[] guestTeamName = nameChars;

            _sport.HomeTeamName = new string(homeTeamName);
            _sport.GuestTeamName = new string(guestTeamName);
        }

        /// <summary>
        /// Performs the same clock and timeout-clock reads as the start of MainTimeScoreV2 (slots 3
        /// to 7) and leaves scores untouched.
        /// </summary>
        private void SetOnlyTimes(byte[] packet)
        {
            SetClocks(packet);

            // Timeout Clock xx
            _sport.TimeoutClockSecondTens = Dec((byte)(packet[_cknMode * 7] & 0x7F), 1, 2);
            _sport.TimeoutClockSecondOnes = Dec((byte)(packet[_cknMode * 7] & 0x7F), 0, 2);
        }

        /// <summary>
        /// Score and status layout without clocks: scores at slots 3 and 4, period at 5, status
        /// byte at 6 with the same bit map as MainTimeScoreV2, fouls at 7 and 8, fouled player at 9
        /// and foul count at 10.
        /// </summary>
        private void MainScore(byte[] packet)
        {
            // Home Score xxx
            _sport.HomeScoreHundreds = Dec(packet[_cknMode * 3], 2, 3);
            _sport.HomeScoreTens = Dec(packet[_cknMode * 3], 1, 3, dashIfZero: false);
            _sport.HomeScoreOnes = Dec(packet[_cknMode * 3], 0, 3, dashIfZero: false);

            // Guest Score xxx
            _sport.GuestScoreHundreds = Dec(packet[_cknMode * 4], 2, 3);
            _sport.GuestScoreTens = Dec(packet[_cknMode * 4], 1, 3, dashIfZero: false);
            _sport.GuestScoreOnes = Dec(packet[_cknMode * 4], 0, 3, dashIfZero: false);

            // Period x
            _sport.Period = Dec(packet[_cknMode * 5], 0, 2);

            // Home Possession <
            _sport.HomePossession = Dec((byte)((packet[_cknMode * 6] & 0x80) >> 7), 0, 2) == '1' ? '<' : ' ';

            // Guest Possession >
            _sport.GuestPossession = Dec((byte)((packet[_cknMode * 6] & 0x08) >> 3), 0, 2) == '1' ? '>' : ' ';

            // Home Timeouts x
            _sport.HomeTimeouts = Dec((byte)((packet[_cknMode * 6] & 0x30) >> 4), 0, 2);

            // Guest Timeouts x
            _sport.GuestTimeouts = Dec((byte)(packet[_cknMode * 6] & 0x03), 0, 2);

            // Home Bonus B
            _sport.HomeBonus = Dec((byte)((packet[_cknMode * 6] & 0x40) >> 6), 0, 2) == '1' ? 'B' : ' ';

            // Guest Bonus B
            _sport.GuestBonus = Dec((byte)((packet[_cknMode * 6] & 0x04) >> 2), 0, 2) == '1' ? 'B' : ' ';

            // Home Total Fouls <
            _sport.HomeFoulTens = Dec(packet[_cknMode * 7], 1, 2);
            _sport.HomeFoulOnes = Dec(packet[_cknMode * 7], 0, 2, dashIfZero: false);

            // Guest Total Fouls <
            _sport.GuestFoulTens = Dec(packet[_cknMode * 8], 1, 2);
            _sport.GuestFoulOnes = Dec(packet[_cknMode * 8], 0, 2, dashIfZero: false);

            // Fouled Player #?
            _sport.FoulPlayerTens = Dec(packet[_cknMode * 9], 1, 2);
            _sport.FoulPlayerOnes = Dec(packet[_cknMode * 9], 0, 2, dashIfZero: false);

            // Number of Fouls?
            _sport.FoulPlayerNumberOfFouls = Dec(packet[_cknMode * 10], 0, 2, dashIfZero: false);
        }

        /// <summary>
        /// Clocks at slots 3 to 6, followed by the MainScore layout shifted up by four slots (7 to
        /// 14). It has no timeout-clock slot, unlike MainTimeScoreV2.
        /// </summary>
        private void MainTimeScore(byte[] packet)
        {
            SetClocks(packet);

            // Home Score xxx
            _sport.HomeScoreHundreds = Dec(packet[_cknMode * 7], 2, 3);
            _sport.HomeScoreTens = Dec(packet[_cknMode * 7], 1, 3, dashIfZero: false);
            _sport.HomeScoreOnes = Dec(packet[_cknMode * 7], 0, 3, dashIfZero: false);

            // Guest Score xxx
            _sport.GuestScoreHundreds = Dec(packet[_cknMode * 8], 2, 3);
            _sport.GuestScoreTens = Dec(packet[_cknMode * 8], 1, 3, dashIfZero: false);
            _sport.GuestScoreOnes = Dec(packet[_cknMode * 8], 0, 3, dashIfZero: false);

            // Period x
            _sport.Period = Dec(packet[_cknMode * 9], 0, 2);

            // Home Possession <
            _sport.HomePossession = Dec((byte)((packet[_cknMode * 10] & 0x80) >> 7), 0, 2) == '1' ? '<' : ' ';

            // Guest Possession >
            _sport.GuestPossession = Dec((byte)((packet[_cknMode * 10] & 0x08) >> 3), 0, 2) == '1' ? '>' : ' ';

            // Home Timeouts x
            _sport.HomeTimeouts = Dec((byte)((packet[_cknMode * 10] & 0x30) >> 4), 0, 2);

            // Guest Timeouts x
            _sport.GuestTimeouts = Dec((byte)(packet[_cknMode * 10] & 0x03), 0, 2);

            // Home Bonus B
            _sport.HomeBonus = Dec((byte)((packet[_cknMode * 10] & 0x40) >> 6), 0, 2) == '1' ? 'B' : ' ';

            // Guest Bonus B
            _sport.GuestBonus = Dec((byte)((packet[_cknMode * 10] & 0x04) >> 2), 0, 2) == '1' ? 'B' : ' ';

            // Home Total Fouls <
            _sport.HomeFoulTens = Dec(packet[_cknMode * 11], 1, 2);
            _sport.HomeFoulOnes = Dec(packet[_cknMode * 11], 0, 2, dashIfZero: false);

            // Guest Total Fouls <
            _sport.GuestFoulTens = Dec(packet[_cknMode * 12], 1, 2);
            _sport.GuestFoulOnes = Dec(packet[_cknMode * 12], 0, 2, dashIfZero: false);

            // Fouled Player #?
            _sport.FoulPlayerTens = Dec(packet[_cknMode * 13], 1, 2);
            _sport.FoulPlayerOnes = Dec(packet[_cknMode * 13], 0, 2, dashIfZero: false);

            // Number of Fouls?
            _sport.FoulPlayerNumberOfFouls = Dec(packet[_cknMode * 14], 0, 2, dashIfZero: false);
        }

        /// <summary>
        /// Slot 3 selects the clock format. A non-zero value gives mode ':' with minutes from slot
        /// 3, seconds from slot 4 and tenths fixed at '0'. Zero gives mode '.' with both minute
        /// digits forced to '0', seconds from slot 4 and tenths from slot 5 through BcdZeroBlank.
        /// </summary>
        private void SetClocks(byte[] packet)
        {
            // Main Clock
            if (packet[_cknMode * 3] > 0)
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Dec(packet[_cknMode * 3], 1, 2);
                _sport.ClockMinutesOnes = Dec(packet[_cknMode * 3], 0, 2, dashIfZero: false);
                // Here the seconds tens digit passes dashIfZero false, while the '.' branch below
                // keeps the default for it.
                _sport.ClockSecondTens = Dec(packet[_cknMode * 4], 1, 2, dashIfZero: false);
                _sport.ClockSecondOnes = Dec(packet[_cknMode * 4], 0, 2, dashIfZero: false);
                _sport.ClockTenthsSecond = '0';
            }
            else
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Dec(packet[_cknMode * 4], 1, 2);
                _sport.ClockSecondOnes = Dec(packet[_cknMode * 4], 0, 2, dashIfZero: false);
                _sport.ClockTenthsSecond = BcdZeroBlank(packet[_cknMode * 5], 1);
            }

            // Shot clock is 0 - 24, blank when off
            if (packet[_cknMode * 6] == 0xAA)
            {
                // A slot 6 value of exactly 0xAA blanks both shot-clock digits; any other byte is
                // decoded as two digits.
                _sport.ShotClockSecondTens = ' ';
                _sport.ShotClockSecondOnes = ' ';
            }
            else
            {
                _sport.ShotClockSecondTens = Dec(packet[_cknMode * 6], 1, 2);
                _sport.ShotClockSecondOnes = Dec(packet[_cknMode * 6], 0, 2, dashIfZero: false);
            }
        }
    }
}
