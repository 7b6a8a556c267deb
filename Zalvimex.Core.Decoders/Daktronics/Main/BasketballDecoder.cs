/*
 * Maps basketball packets onto the score, clock, foul, timeout and player fields of one Basketball
 * object held by the DecoderBase parent. Byte 0 picks the packet type, and byte 1 plus 5 gives the
 * length that bounds which later bytes are read. Each Decode call writes only the fields its
 * packet type carries and returns the same object, so values from earlier packets stay until they
 * are overwritten. The clock mode stored by an 0x01 packet controls how SetClock reads the clock
 * digits, both in that packet and in later 0x0c packets. Team names in 0xdd packets go through the
 * base class's DakText.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Runtime.ExceptionServices;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class BasketballDecoder : DecoderBase<Basketball>, IDecoder
    {
        /// <summary>
        /// Decode changes the shared Sport object in place rather than building a new one, and
        /// returns it whether or not the packet ID was recognised.
        /// </summary>
        public Contracts.Sport Decode(byte[] packet)
        {   
            string hometeam;
            string guestteam;
            // EventId is set on every call, so a packet that falls to the default branch still
            // marks the object as basketball.
            Sport.EventId = EventType.Basketball;
            var packetID = packet[0];
            // The length guards below compare against this declared length, not packet.Length. For
            // example, packet[1] = 6 gives packetlen 11, which passes the 5 + 5 test and reads
            // byte 9 but fails the 5 + 6 test, so byte 10 is not read.
            var packetlen = packet[1] + 5;
            switch (packetID)
            {
                // Team-name packet: the bytes after the five-byte header are split into two equal
                // halves, home first, and each half is decoded by DakText to an eight-character
                // string.
                case 0xdd:
                    {
                        // Integer division drops any remainder. Example: packet[1] = 21 gives
                        // length 10, so the home text is bytes 5 to 14 and the guest text starts
                        // at botindex 15 and runs to byte 24.
                        var length = (packet[1] - 1) / 2;
                        var botindex = 5 + length;
                        hometeam = DakText(packet, 5, 5 + length - 1);
                        guestteam = DakText(packet, botindex, botindex + length - 1);
                        Sport.HomeTeamName = hometeam;
                        Sport.GuestTeamName = guestteam;
                        break;
                    }

                case 0x01:
                    // The shot clock digits come from bytes 9 and 10, and each is read only when
                    // the declared length reaches it.
                    if (packetlen > (5 + 5)) Sport.ShotClockSecondTens = DecoderCommon.Digit(packet[9]);
                    if (packetlen > (5 + 6)) Sport.ShotClockSecondOnes = DecoderCommon.Digit(packet[10]);
                    // Byte 8 equal to zero selects '.' mode, and any other value selects ':'. The
                    // mode is stored before SetClock runs, so this same packet's clock bytes are
                    // read in the new mode. In ':' mode, SetClock also reads byte 8 as the seconds
                    // ones digit.
                    if (packetlen > (5 + 4)) Sport.ClockMode = packet[8] == 0x00 ? '.' : ':';
                    if (packetlen > (5 + 4))
                    {
                        SetClock(packet, packetlen);
                    }
                    if (packetlen > (5 + 7))
                    {
                        // Only bit 0x40 of byte 11 matters here: clear gives 'R' and set gives
                        // 'S', and these two cases cover every result of the mask.
                        switch (packet[11] & 0x40)
                        {
                            case 0x00:
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 0x40:
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                    }
                    break;

                case 0x11:
                    // Timeout counts come from bytes 13 and 14. Each byte has bit 0x80 forced on
                    // before Digit sees it, so the conversion does not depend on that bit in the
                    // incoming byte.
                    if (packetlen > (5 + 9)) Sport.HomeTimeouts = DecoderCommon.Digit((byte)(packet[13] | 0x80));
                    if (packetlen > (5 + 10)) Sport.GuestTimeouts = DecoderCommon.Digit((byte)(packet[14] | 0x80));
                    break;

                case 0xdc:
                    // Byte 14 carries both double-bonus flags: bit 0x04 for home and bit 0x08 for
                    // guest, each turned into 'B' or a space.
                    if (packetlen > (5 + 10))
                    {
                        Sport.HomeDoubleBonus = (packet[14] & 0x04) != 0 ? 'B' : ' ';
                        Sport.GuestDoubleBonus = (packet[14] & 0x08) != 0 ? 'B' : ' ';
                    }
                    break;

                case 0x0c:
                    {
                        // This packet carries no mode, so SetClock uses whatever ClockMode the
                        // last 0x01 packet left on the shared object.
                        SetClock(packet, packetlen);
                        if (packetlen > (5 + 10))
                        {
                            // Byte 14 packs several flags: bits 0x03 for the home hundreds digit,
                            // 0x0c for guest hundreds, 0x30 for home foul tens and 0xc0 for guest
                            // foul tens. Each becomes '1' if either bit of its pair is set.
                            // Example: byte 14 = 0x41 gives home hundreds '1', guest hundreds ' ',
                            // home foul tens ' ' and guest foul tens '1'.
                            Sport.HomeScoreHundreds = (packet[14] & 0x03) != 0 ? '1' : ' ';
                        }
                        if (packetlen > (5 + 5)) Sport.HomeScoreTens = DecoderCommon.Digit(packet[9]);
                        if (packetlen > (5 + 6)) Sport.HomeScoreOnes = DecoderCommon.Digit(packet[10]);
                        if (packetlen > (5 + 10))
                        {
                            Sport.GuestScoreHundreds = (packet[14] & 0x0c) != 0 ? '1' : ' ';
                        }
                        if (packetlen > (5 + 7)) Sport.GuestScoreTens = DecoderCommon.Digit(packet[11]);
                        if (packetlen > (5 + 8)) Sport.GuestScoreOnes = DecoderCommon.Digit(packet[12]);

                        // Byte 13 holds single-bit flags: 0x04 for home possession, 0x08 for guest
                        // possession, 0x10 for home bonus, 0x20 for guest bonus and 0x80 for the
                        // horn. Example: 0x94 sets home possession '<', home bonus 'B' and horn
                        // 'H', and leaves guest possession and guest bonus as spaces.
                        if (packetlen > (5 + 9))
                        {
                            Sport.HomePossession = (packet[13] & 0x04) != 0 ? '<' : ' ';
                        }
                        if (packetlen > (5 + 9))
                        {
                            Sport.GuestPossession = (packet[13] & 0x08) != 0 ? '>' : ' ';
                        }
                        if (packetlen > (5 + 9))
                        {
                            Sport.HomeBonus = (packet[13] & 0x10) != 0 ? 'B' : ' ';
                        }
                        if (packetlen > (5 + 9))
                        {
                            Sport.GuestBonus = (packet[13] & 0x20) != 0 ? 'B' : ' ';
                        }
                        if (packetlen > (5 + 10))
                        {
                            Sport.HomeFoulTens = (packet[14] & 0x30) != 0 ? '1' : ' ';
                        }
                        if (packetlen > (5 + 11)) Sport.HomeFoulOnes = DecoderCommon.Digit(packet[15]);
                        if (packetlen > (5 + 10))
                        {
                            Sport.GuestFoulTens = (packet[14] & 0xc0) != 0 ? '1' : ' ';
                        }
                        if (packetlen > (5 + 12)) Sport.GuestFoulOnes = DecoderCommon.Digit(packet[16]);
                        // Bytes 17 to 20 give the foul player's two number digits, that player's
                        // foul count and the period, each read only as far as the declared length
                        // allows.
                        if (packetlen > (5 + 13)) Sport.FoulPlayerTens = DecoderCommon.Digit(packet[17]);
                        if (packetlen > (5 + 14)) Sport.FoulPlayerOnes = DecoderCommon.Digit(packet[18]);
                        if (packetlen > (5 + 15)) Sport.FoulPlayerNumberOfFouls = DecoderCommon.Digit(packet[19]);
                        if (packetlen > (5 + 16)) Sport.Period = DecoderCommon.Digit(packet[20]);
                        if (packetlen > (5 + 9))
                        {
                            Sport.Horn = (packet[13] & 0x80) != 0 ? 'H' : ' ';
                        }
                    }
                    break;

                // Home players 1 to 3 start at byte 5, and each player takes five bytes: two for
                // the number, one for the foul count and two for points, with the pairs joined
                // into strings. Byte 20 holds full timeouts. All these fields are written
                // together, and only when packet[1] is above 16.
                case 0x17:
                    if (packetlen > (5 + 16))
                    {
                        Sport.HomeFullTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                        Sport.HomePlayer1 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[5]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[6]));
                        Sport.HomePlayer1FoulNumber = DecoderCommon.Digit(packet[7]);
                        Sport.HomePlayer1Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[8]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[9]));

                        Sport.HomePlayer2 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[10]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[11]));
                        Sport.HomePlayer2FoulNumber = DecoderCommon.Digit(packet[12]);
                        Sport.HomePlayer2Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[13]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[14]));

                        Sport.HomePlayer3 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[15]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[16]));
                        Sport.HomePlayer3FoulNumber = DecoderCommon.Digit(packet[17]);
                        Sport.HomePlayer3Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[18]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[19]));
                    }
                    break;
                // Home players 4 and 5 use the same layout in bytes 5 to 14. Partial timeouts come
                // from byte 20 and HomeBottomCenter from byte 17; bytes 15, 16, 18 and 19 are not
                // read.
                case 0x18:
                    if (packetlen > (5 + 16))
                    {
                        Sport.HomePartialTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                        Sport.HomePlayer4 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[5]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[6]));
                        Sport.HomePlayer4FoulNumber = DecoderCommon.Digit(packet[7]);
                        Sport.HomePlayer4Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[8]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[9]));

                        Sport.HomePlayer5 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[10]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[11]));
                        Sport.HomePlayer5FoulNumber = DecoderCommon.Digit(packet[12]);
                        Sport.HomePlayer5Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[13]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[14]));
                        Sport.HomeBottomCenter = DecoderCommon.Digit(packet[17]);
                    }
                    break;

                // This is the guest counterpart of 0x17: guest players 1 to 3 and full timeouts,
                // in the same byte positions.
                case 0x19:
                    if (packetlen > (5 + 16))
                    {
                        Sport.GuestFullTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                        Sport.GuestPlayer1 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[5]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[6]));
                        Sport.GuestPlayer1FoulNumber = DecoderCommon.Digit(packet[7]);
                        Sport.GuestPlayer1Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[8]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[9]));

                        Sport.GuestPlayer2 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[10]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[11]));
                        Sport.GuestPlayer2FoulNumber = DecoderCommon.Digit(packet[12]);
                        Sport.GuestPlayer2Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[13]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[14]));

                        Sport.GuestPlayer3 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[15]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[16]));
                        Sport.GuestPlayer3FoulNumber = DecoderCommon.Digit(packet[17]);
                        Sport.GuestPlayer3Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[18]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[19]));
                    }
                    break;

                // This is the guest counterpart of 0x18: guest players 4 and 5, partial timeouts
                // from byte 20 and InboundChannelNumber from byte 17.
                case 0x1a:
                    if (packetlen > (5 + 16))
                    {
                        Sport.GuestPartialTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                        Sport.GuestPlayer4 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[5]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[6]));
                        Sport.GuestPlayer4FoulNumber = DecoderCommon.Digit(packet[7]);
                        Sport.GuestPlayer4Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[8]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[9]));

                        Sport.GuestPlayer5 = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[10]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[11]));
                        Sport.GuestPlayer5FoulNumber = DecoderCommon.Digit(packet[12]);
                        Sport.GuestPlayer5Points = string.Format("{0}{1}", Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[13]), Zalvimex.Core.Decoders.Utilities.DecoderCommon.Digit(packet[14]));
                        Sport.InboundChannelNumber = DecoderCommon.Digit(packet[17]);
                    }
                    break;

                // Any other packet ID changes nothing except EventId.
                default: break;
            }
            return Sport;
        }

        /// <summary>
        /// Writes the game clock digits from bytes 5 to 8, using the layout picked by the stored
        /// ClockMode. len is the declared packet length and bounds the reads the same way the
        /// checks in Decode do.
        /// </summary>
        void SetClock(byte[] packet, int len)
        {
            // In '.' mode the minutes are forced to '0', and bytes 5, 6 and 7 become second tens,
            // second ones and tenths.
            if (Sport.ClockMode == '.')
            {
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                if (len > (5 + 1)) Sport.ClockSecondTens = DecoderCommon.Digit(packet[5]);
                if (len > (5 + 2)) Sport.ClockSecondOnes = DecoderCommon.Digit(packet[6]);
                if (len > (5 + 3)) Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[7]);
            }
            else
            {
                // Any mode other than '.' reads bytes 5 to 8 as minutes and seconds and forces
                // tenths to '0'.
                if (len > (5 + 1)) Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                if (len > (5 + 2)) Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                if (len > (5 + 3)) Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                if (len > (5 + 4)) Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                Sport.ClockTenthsSecond = '0';
            }
        }
    }
}
