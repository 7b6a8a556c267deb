/*
 * Decodes a second basketball packet layout, in which the first byte is the message number that
 * chooses which fields follow. Team names come from DakText, which splits the payload into two
 * equal halves. Most other fields go through DecoderCommon.Digit, and flags and score hundreds are
 * read from single bits. As in the other layout, each field is guarded by dataleng from packet[1],
 * and the player-list messages write all of their fields or none. Everything is written into the
 * inherited Sport object, which is returned.
 */
namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    using Contracts;
    using Utilities;

    internal class Basketball9122Decoder : DecoderBase<Basketball>
    {
        /// <summary>
        /// packet[0] and packet[1] are read unguarded, so the array must hold at least two bytes.
        /// The guards further down check the declared length, not the array length.
        /// </summary>
        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Basketball;

            var messageNumber = packet[0];
            // For example, packet[1] = 17 gives dataleng 22, which is the smallest value that
            // passes the "> 21" guard used by messages 23 to 26.
            var dataleng = packet[1] + 5;

            switch (messageNumber)
            {
                case 0xDD: // Team Names
                    {
                        // The payload after the length byte's first unit is split into two equal
                        // halves with integer division. For example, packet[1] = 17 gives 8, so
                        // the home name spans bytes 5 to 12 and the guest name spans bytes 13 to
                        // 20. An 18 also gives 8, because the odd byte is dropped.
                        var datalength = (packet[1] - 1) / 2;
                        var point2 = 5 + datalength;

                        Sport.HomeTeamName = DakText(packet, 5, (5 + datalength) - 1);
                        Sport.GuestTeamName = DakText(packet, point2, point2 + datalength - 1);
                    }
                    break;
                case 0x01: // Game Clock Message

                    if (dataleng > 14)
                    {
                        // The shot clock digits are read from bytes 13 and 14, ahead of the game
                        // clock.
                        Sport.ShotClockSecondTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (dataleng > 15)
                    {
                        Sport.ShotClockSecondOnes = DecoderCommon.Digit(packet[14]);
                    }

                    if (dataleng > 9)
                    {
                        // A zero at byte 8 selects the seconds/tenths layout. When dataleng is 9
                        // or less, ClockMode is not set here, so the branch below follows whatever
                        // mode Sport already holds.
                        Sport.ClockMode = packet[8] == 0x00 ? '.' : ':';
                    }

                    // In '.' mode, bytes 5 to 7 carry seconds and tenths and the minutes are
                    // forced to '0'.
                    if (Sport.ClockMode == '.')
                    {

                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';
                        if (dataleng > 6)
                        {
                            Sport.ClockSecondTens = DecoderCommon.Digit(packet[5]);
                        }
                        if (dataleng > 7)
                        {
                            Sport.ClockSecondOnes = DecoderCommon.Digit(packet[6]);
                        }
                        if (dataleng > 8)
                        {
                            Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[7]);
                        }
                    }
                    else
                    {

                        // In ':' mode, bytes 5 to 8 carry minutes and seconds. Byte 8 is therefore
                        // both the nonzero mode test and the last seconds digit. Tenths are reset
                        // to '0'.
                        if (dataleng > 6)
                        {
                            Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                        }
                        if (dataleng > 7)
                        {
                            Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                        }
                        if (dataleng > 8)
                        {
                            Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                        }
                        if (dataleng > 9)
                        {
                            Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                        }
                        Sport.ClockTenthsSecond = '0';
                    }

                    if (dataleng > 12)
                    {
                        // Only bit 0x40 of byte 11 decides the clock status: clear means 'R' and
                        // set means 'S'. Because the mask leaves just these two results, one of
                        // the two cases always matches.
                        switch (packet[11] & 0x40)
                        {
                            case 0x00:
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 0x40:
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                        // Bit 0x10 of the same byte drives the horn indicator, so the horn can
                        // also be set by message 14.
                        Sport.Horn = (packet[11] & 0x10) == 0x10 ? 'H' : '\u0020';
                    }
                    break;
                case 0x0D: // Message 13
                    if (dataleng > 18)
                    {
                        // Bit 7 is forced on before the byte reaches Digit, so the value passed in
                        // never depends on the incoming high bit. The same is done for every
                        // timeout byte in this method.
                        Sport.HomeTimeouts = DecoderCommon.Digit((byte)(packet[17] | 0x80));
                    }
                    if (dataleng > 21)
                    {
                        Sport.GuestTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                    }
                    if (dataleng > 15)
                    {
                        // Byte 14 packs six indicators: 0x01 home bonus, 0x02 guest bonus, 0x04
                        // home double bonus, 0x08 guest double bonus, 0x40 home possession and
                        // 0x80 guest possession. All six are rewritten together, so a cleared bit
                        // clears its indicator.
                        Sport.HomeDoubleBonus = (packet[14] & 0x04) == 0x04 ? 'B' : '\u0020';
                        Sport.GuestDoubleBonus = (packet[14] & 0x08) == 0x08 ? 'B' : '\u0020';
                        Sport.GuestPossession = (packet[14] & 0x80) == 0x80 ? '>' : '\u0020';
                        Sport.HomePossession = (packet[14] & 0x40) == 0x40 ? '<' : '\u0020';
                        Sport.HomeBonus = (packet[14] & 0x01) == 0x01 ? 'B' : '\u0020';
                        Sport.GuestBonus = (packet[14] & 0x02) == 0x02 ? 'B' : '\u0020';
                    }

                    if (dataleng > 16)
                    {
                        Sport.HomeFoulTens = DecoderCommon.Digit(packet[15]);
                    }
                    if (dataleng > 17)
                    {
                        Sport.HomeFoulOnes = DecoderCommon.Digit(packet[16]);
                    }
                    if (dataleng > 19)
                    {
                        Sport.GuestFoulTens = DecoderCommon.Digit(packet[18]);
                    }
                    if (dataleng > 20)
                    {
                        Sport.GuestFoulOnes = DecoderCommon.Digit(packet[19]);
                    }
                    if (dataleng > 14)
                    {
                        Sport.Period = DecoderCommon.Digit(packet[13]);
                    }
                    if (dataleng > 10)
                    {
                        // The score hundreds digit is only bit 7 of the tens byte, so it can show
                        // just '1' or a space. For example, a byte of 0x80 plus a tens value shows
                        // '1' in front of it.
                        Sport.HomeScoreHundreds = (packet[9] & 0x80) == 0x80 ? '1' : '\u0020';
                    }
                    if (dataleng > 10)
                    {
                        Sport.HomeScoreTens = DecoderCommon.Digit(packet[9]);
                    }
                    if (dataleng > 11)
                    {
                        Sport.HomeScoreOnes = DecoderCommon.Digit(packet[10]);
                    }
                    if (dataleng > 12)
                    {
                        // The guest score uses the same bit-7 hundreds scheme, on bytes 11 and 12.
                        Sport.GuestScoreHundreds = (packet[11] & 0x80) == 0x80 ? '1' : '\u0020';
                    }
                    if (dataleng > 12)
                    {
                        Sport.GuestScoreTens = DecoderCommon.Digit(packet[11]);
                    }
                    if (dataleng > 13)
                    {
                        Sport.GuestScoreOnes = DecoderCommon.Digit(packet[12]);
                    }

                    break;
                case 0x0E: // Message 14

                    if (dataleng > 9)
                    {
                        // The player number is taken from bytes 8 and 9, and that player's foul
                        // count from byte 10.
                        Sport.FoulPlayerTens = DecoderCommon.Digit(packet[8]);
                    }
                    if (dataleng > 10)
                    {
                        Sport.FoulPlayerOnes = DecoderCommon.Digit(packet[9]);
                    }
                    if (dataleng > 11)
                    {
                        Sport.FoulPlayerNumberOfFouls = DecoderCommon.Digit(packet[10]);
                    }
                    if (dataleng > 14)
                    {
                        // Bit 7 of byte 13 sets or clears the horn, overriding the value that
                        // message 1 last wrote.
                        if ((packet[13] & 0x80) == 0x80)
                        {
                            Sport.Horn = 'H';
                        }
                        else
                        {
                            Sport.Horn = '\u0020';
                        }
                    }

                    break;
                case 0x17: // Message 23
                    {
                        // Unlike the other messages, messages 23 to 26 are all-or-nothing. If
                        // dataleng is 21 or less, no player field is touched.
                        if (dataleng > 21)
                        {
                            Sport.HomeFullTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                            // Players are laid out in five-byte groups starting at byte 5: two
                            // number digits, one foul digit, then two point digits. Player 2
                            // starts at byte 10 and player 3 at byte 15.
                            Sport.HomePlayer1 = string.Format("{0}{1}", DecoderCommon.Digit(packet[5]), DecoderCommon.Digit(packet[6]));
                            Sport.HomePlayer1FoulNumber = DecoderCommon.Digit(packet[7]);
                            Sport.HomePlayer1Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[8]), DecoderCommon.Digit(packet[9]));
                            Sport.HomePlayer2 = string.Format("{0}{1}", DecoderCommon.Digit(packet[10]), DecoderCommon.Digit(packet[11]));
                            Sport.HomePlayer2FoulNumber = DecoderCommon.Digit(packet[12]);
                            Sport.HomePlayer2Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[13]), DecoderCommon.Digit(packet[14]));
                            Sport.HomePlayer3 = string.Format("{0}{1}", DecoderCommon.Digit(packet[15]), DecoderCommon.Digit(packet[16]));
                            Sport.HomePlayer3FoulNumber = DecoderCommon.Digit(packet[17]);
                            Sport.HomePlayer3Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[18]), DecoderCommon.Digit(packet[19]));
                        }
                    }
                    break;
                case 0x18: // Message 24
                    {
                        if (dataleng > 21)
                        {
                            Sport.HomePartialTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                            Sport.HomePlayer4 = string.Format("{0}{1}", DecoderCommon.Digit(packet[5]), DecoderCommon.Digit(packet[6]));
                            Sport.HomePlayer4FoulNumber = DecoderCommon.Digit(packet[7]);
                            Sport.HomePlayer4Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[8]), DecoderCommon.Digit(packet[9]));
                            Sport.HomePlayer5 = string.Format("{0}{1}", DecoderCommon.Digit(packet[10]), DecoderCommon.Digit(packet[11]));
                            Sport.HomePlayer5FoulNumber = DecoderCommon.Digit(packet[12]);
                            Sport.HomePlayer5Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[13]), DecoderCommon.Digit(packet[14]));
                            // This message carries only two players, so byte 17 is free and feeds
                            // HomeBottomCenter. Byte 20 again gives a timeout count.
                            Sport.HomeBottomCenter = DecoderCommon.Digit(packet[17]);
                        }
                    }
                    break;
                case 0x19: // Message 25
                    {
                        if (dataleng > 21)
                        {
                            // This is the guest counterpart of message 23, using the same
                            // five-byte player groups and the same byte-20 timeout field.
                            Sport.GuestFullTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                            Sport.GuestPlayer1 = string.Format("{0}{1}", DecoderCommon.Digit(packet[5]), DecoderCommon.Digit(packet[6]));
                            Sport.GuestPlayer1FoulNumber = DecoderCommon.Digit(packet[7]);
                            Sport.GuestPlayer1Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[8]), DecoderCommon.Digit(packet[9]));
                            Sport.GuestPlayer2 = string.Format("{0}{1}", DecoderCommon.Digit(packet[10]), DecoderCommon.Digit(packet[11]));
                            Sport.GuestPlayer2FoulNumber = DecoderCommon.Digit(packet[12]);
                            Sport.GuestPlayer2Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[13]), DecoderCommon.Digit(packet[14]));
                            Sport.GuestPlayer3 = string.Format("{0}{1}", DecoderCommon.Digit(packet[15]), DecoderCommon.Digit(packet[16]));
                            Sport.GuestPlayer3FoulNumber = DecoderCommon.Digit(packet[17]);
                            Sport.GuestPlayer3Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[18]), DecoderCommon.Digit(packet[19]));
                        }
                    }
                    break;
                case 0x1A: // Message 26
                    {
                        if (dataleng > 21)
                        {
                            Sport.GuestPartialTimeouts = DecoderCommon.Digit((byte)(packet[20] | 0x80));
                            Sport.GuestPlayer4 = string.Format("{0}{1}", DecoderCommon.Digit(packet[5]), DecoderCommon.Digit(packet[6]));
                            Sport.GuestPlayer4FoulNumber = DecoderCommon.Digit(packet[7]);
                            Sport.GuestPlayer4Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[8]), DecoderCommon.Digit(packet[9]));
                            Sport.GuestPlayer5 = string.Format("{0}{1}", DecoderCommon.Digit(packet[10]), DecoderCommon.Digit(packet[11]));
                            Sport.GuestPlayer5FoulNumber = DecoderCommon.Digit(packet[12]);
                            Sport.GuestPlayer5Points = string.Format("{0}{1}", DecoderCommon.Digit(packet[13]), DecoderCommon.Digit(packet[14]));
                            // Like message 24, this message carries two players, and byte 17 goes
                            // to InboundChannelNumber.
                            Sport.InboundChannelNumber = DecoderCommon.Digit(packet[17]);
                        }
                    }
                    break;
            }



            // A message number with no matching case changes only EventId before the same Sport
            // instance is returned.
            return Sport;
        }
    }
}
