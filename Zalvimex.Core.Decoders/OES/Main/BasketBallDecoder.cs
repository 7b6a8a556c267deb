/*
 * Decodes basketball packets of two kinds into the Basketball state in SportType, choosing by raw
 * byte 1. An 's' packet carries one player's line: byte 2 picks the team, byte 3 picks slot 1 to
 * 5, and bytes 4 to 8 fill that slot's number, fouls and points. A 't' packet carries game state.
 * For it, SetClock runs first, then score, period, timeouts, fouls, possession, bonus and shot
 * clock come from bytes 2 to 19, several of them from single flag bits. Any other byte 1 value
 * only sets EventId.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BasketBallDecoder : OESDecoderBase<Basketball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Basketball;
            // Byte 1 is cast straight to char without OESAscii, so the packet kind must arrive as
            // a plain 's' or 't' byte. The packet needs at least 2 bytes to get this far.
            switch ((char)packet[1])
            {
                case 's':
                    {
                        // The team and slot bytes go through OESAscii before comparison. A team
                        // other than 'H' or 'G', or a slot outside '1' to '5', matches no case, so
                        // the packet changes nothing beyond EventId.
                        switch (OESAscii(packet[2]))
                        {
                            case 'H':
                                {
                                    switch (OESAscii(packet[3]))
                                    {
                                        case '1':
                                            {
                                                // Every slot uses one layout: bytes 4–5 are a
                                                // two-character player number, byte 6 the foul
                                                // count, and bytes 7–8 a two-character points
                                                // string. An 's' packet therefore needs at least 9
                                                // bytes, and it updates only the one slot it names.
                                                SportType.HomePlayer1 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.HomePlayer1FoulNumber = OESAscii(packet[6]);
                                                SportType.HomePlayer1Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '2':
                                            {
                                                SportType.HomePlayer2 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.HomePlayer2FoulNumber = OESAscii(packet[6]);
                                                SportType.HomePlayer2Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '3':
                                            {
                                                SportType.HomePlayer3 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.HomePlayer3FoulNumber = OESAscii(packet[6]);
                                                SportType.HomePlayer3Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '4':
                                            {
                                                SportType.HomePlayer4 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.HomePlayer4FoulNumber = OESAscii(packet[6]);
                                                SportType.HomePlayer4Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '5':
                                            {
                                                SportType.HomePlayer5 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.HomePlayer5FoulNumber = OESAscii(packet[6]);
                                                SportType.HomePlayer5Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                    }
                                    break;
                                }
                            case 'G':
                                {
                                    switch (OESAscii(packet[3]))
                                    {
                                        case '1':
                                            {
                                                SportType.GuestPlayer1 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.GuestPlayer1FoulNumber = OESAscii(packet[6]);
                                                SportType.GuestPlayer1Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '2':
                                            {
                                                SportType.GuestPlayer2 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.GuestPlayer2FoulNumber = OESAscii(packet[6]);
                                                SportType.GuestPlayer2Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '3':
                                            {
                                                SportType.GuestPlayer3 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.GuestPlayer3FoulNumber = OESAscii(packet[6]);
                                                SportType.GuestPlayer3Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '4':
                                            {
                                                SportType.GuestPlayer4 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.GuestPlayer4FoulNumber = OESAscii(packet[6]);
                                                SportType.GuestPlayer4Points = $"{ OESAscii(packet[7])}{OESAscii(packet[8])}";
                                                break;
                                            }
                                        case '5':
                                            {
                                                SportType.GuestPlayer5 = $"{OESAscii(packet[4])}{OESAscii(packet[5])}";
                                                SportType.GuestPlayer5FoulNumber = OESAscii(packet[6]);
                                                SportType.GuestPlayer5Points = $"{OESAscii(packet[7])}{OESAscii(packet[8])}"; ;
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                case 't':
                    {
                        SetClock(packet);
                        // Bit 7 of byte 2 is tested alone: clear gives 'R', set gives 'S'.
                        SportType.InternalClockStatus = ((packet[2] & 0x80) == 0x00) ? 'R' : 'S';
                        SportType.Period = OESAscii(packet[6]);
                        // Bit 7 of a score tens byte doubles as the hundreds digit. E.g. packet[7]
                        // = 0xB2 has bit 7 set, so HomeScoreHundreds becomes '1', while the tens
                        // still comes from OESAscii of that same byte. With bit 7 clear the
                        // hundreds position is blank, not '0'.
                        SportType.HomeScoreHundreds = ((packet[7] & 0x80) == 0x00) ? ' ' : '1';
                        SportType.HomeScoreTens = OESAscii(packet[7]);
                        SportType.HomeScoreOnes = OESAscii(packet[8]);
                        SportType.GuestScoreHundreds = ((packet[9] & 0x80) == 0x00) ? ' ' : '1';
                        SportType.GuestScoreTens = OESAscii(packet[9]);
                        SportType.GuestScoreOnes = OESAscii(packet[10]);
                        // Bytes 16 (home) and 17 (guest) are bit fields: bit 0 is possession, bit
                        // 1 bonus and bit 2 double bonus. Each bit is tested on its own, so bonus
                        // and double bonus can both show 'B' at once. The whole byte is also
                        // handed to OESTimouts for the partial timeouts.
                        SportType.HomePossession = ((packet[16] & 0x01) != 0x00) ? '<' : ' ';
                        SportType.GuestPossession = ((packet[17] & 0x01) != 0x00) ? '>' : ' ';
                        SportType.HomeBonus = ((packet[16] & 0x02) != 0x00) ? 'B' : ' ';
                        SportType.HomeDoubleBonus = ((packet[16] & 0x04) != 0x00) ? 'B' : ' ';
                        SportType.GuestBonus = ((packet[17] & 0x02) != 0x00) ? 'B' : ' ';
                        SportType.GuestDoubleBonus = ((packet[17] & 0x04) != 0x00) ? 'B' : ' ';
                        SportType.HomePartialTimeouts = OESTimouts(packet[16]);
                        SportType.GuestPartialTimeouts = OESTimouts(packet[17]);
                        // Bytes 11 and 12 feed both the plain and the full timeout fields, so
                        // after a 't' packet the two pairs always hold the same values.
                        SportType.HomeTimeouts = OESAscii(packet[11]);
                        SportType.GuestTimeouts = OESAscii(packet[12]);
                        SportType.HomeFullTimeouts = OESAscii(packet[11]);
                        SportType.GuestFullTimeouts = OESAscii(packet[12]);
                        // Fouls use the same scheme as scores. Bit 7 of byte 13 or 14 turns the
                        // tens into '1', otherwise it is blank, and the ones come from OESAscii of
                        // that same byte.
                        SportType.HomeFoulTens = ((packet[13] & 0x80) != 0x00) ? '1' : ' ';
                        SportType.HomeFoulOnes = OESAscii(packet[13]);
                        SportType.GuestFoulTens = ((packet[14] & 0x80) != 0x00) ? '1' : ' ';
                        SportType.GuestFoulOnes = OESAscii(packet[14]);
                        {
                            // When both shot-clock bytes equal 0xB0, nothing is written and the
                            // shot-clock fields keep their previous values. Otherwise bit 7 of
                            // byte 18 picks the layout. If clear, bytes 18 and 19 are tens and
                            // ones. If set, the tens is blank and the ones come from byte 18
                            // alone, with 19 ignored. E.g. 18 = 0xB0 and 19 = 0x31 passes this
                            // test, and since 0xB0 has bit 7 set, the tens is blank and the ones
                            // is OESAscii(0xB0). A 't' packet reaches byte 19, so it needs at
                            // least 20 bytes.
                            if (packet[18] != 0xB0 || packet[19] != 0xB0)
                            {
                                if ((packet[18] & 0x80) == 0x00)
                                {
                                    SportType.ShotClockSecondTens = OESAscii(packet[18]);
                                    SportType.ShotClockSecondOnes = OESAscii(packet[19]);
                                }
                                else
                                {
                                    SportType.ShotClockSecondTens = ' ';
                                    SportType.ShotClockSecondOnes = OESAscii(packet[18]);
                                }
                            }
                            // This break sits inside the bare block but still ends the 't' section
                            // of the outer switch.
                            break;
                        }
                    }
            }
            // Whichever branch ran, this packet wrote only its own fields and left the rest of
            // SportType as it was.
            return SportType;
        }
    }
}
