/*
 * Decodes text-style scoreboard packets into the inherited Volleyball object, which every call
 * writes to and returns. Byte 1 picks the message kind: 'V' for team status, 'Y' for six players'
 * numbers, kills and digs, and 'C' for the clock, which is handed to FairplayProSetBotClock. For
 * status and player messages, byte 2 picks the side, 'H' for home and 'V' for visitor. Each field
 * is read as one character per byte at a fixed offset, so each message kind needs a minimum packet
 * length.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
    /// <summary>
    /// SportType, inherited from DecoderBase&lt;Volleyball&gt;, holds all decoded state between
    /// calls.
    /// </summary>
    public class VolleyballDecoder : DecoderBase<Volleyball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Volleyball;

            // Byte 0 is never examined; the message kind is taken from byte 1 alone.
            var secondByte = packet[1];

            // Side selector, compared against 'H' (0x48) and 'V' (0x56).
            var thirdByte = (int)packet[2];

            switch (secondByte)
            {
                case 0x56 /* V */:
                    {
                        switch (thirdByte)
                        {
                            case 0x48 /* H */:
                                {
                                    //Home
                                    SetName(packet, 3, true);
                                    // The team name is passed to SetName from offset 3, and the
                                    // fixed fields sit at bytes 13 to 18. A status packet must be
                                    // at least 19 bytes long, or indexing throws, and nothing here
                                    // catches it.
                                    SportType.HomeScoreTens = DecoderCommon.Ascii(packet[13]);
                                    SportType.HomeScoreOnes = DecoderCommon.Ascii(packet[14]);
                                    SportType.HomeGamesWon = DecoderCommon.Ascii(packet[15]);
                                    SportType.HomeTimeout = DecoderCommon.Ascii(packet[16]);
                                    // Both home and visitor status packets write Game, so
                                    // whichever arrived last sets it.
                                    SportType.Game = DecoderCommon.Ascii(packet[17]);
                                    // A serve byte of '1' shows '*', and any other byte shows a
                                    // blank.
                                    SportType.HomeServe = DecoderCommon.Ascii(packet[18]) == '1' ? '*' : ' ';
                                    break;
                                }
                            case 0x56 /* V */:
                                {
                                    //Away
                                    SetName(packet, 3, false);
                                    // Visitor status uses the same byte positions as home status.
                                    SportType.GuestScoreTens = DecoderCommon.Ascii(packet[13]);
                                    SportType.GuestScoreOnes = DecoderCommon.Ascii(packet[14]);
                                    SportType.GuestGamesWon = DecoderCommon.Ascii(packet[15]);
                                    SportType.GuestTimeout = DecoderCommon.Ascii(packet[16]);
                                    SportType.Game = DecoderCommon.Ascii(packet[17]);
                                    SportType.GuestServe = DecoderCommon.Ascii(packet[18]) == '1' ? '*' : ' ';
                                    break;
                                }
                        }
                        break;
                    }
                case 0x59 /* Y */:
                    {
                        switch (thirdByte)
                        {
                            case 0x48 /* H */:
                                {
                                    // Player data is six 6-byte records starting at byte 3; record
                                    // n starts at 3 + 6(n - 1) and holds a two-character player
                                    // field, one unread byte, one kills character and two digs
                                    // characters. For player 3 this is bytes 15-16, 17 skipped,
                                    // 18, and 19-20; player 6 reaches byte 38, so the packet must
                                    // be at least 39 bytes.
                                    SportType.HomePlayer1 = $"{DecoderCommon.Ascii(packet[3])}{DecoderCommon.Ascii(packet[4])}";
                                    SportType.HomePlayer1Kills = DecoderCommon.Ascii(packet[6]);
                                    SportType.HomePlayer1Digs = $"{DecoderCommon.Ascii(packet[7])}{DecoderCommon.Ascii(packet[8])}";
                                    SportType.HomePlayer2 = $"{DecoderCommon.Ascii(packet[9])}{DecoderCommon.Ascii(packet[10])}";
                                    SportType.HomePlayer2Kills = DecoderCommon.Ascii(packet[12]);
                                    SportType.HomePlayer2Digs = $"{DecoderCommon.Ascii(packet[13])}{DecoderCommon.Ascii(packet[14])}";
                                    SportType.HomePlayer3 = $"{DecoderCommon.Ascii(packet[15])}{DecoderCommon.Ascii(packet[16])}";
                                    SportType.HomePlayer3Kills = DecoderCommon.Ascii(packet[18]);
                                    SportType.HomePlayer3Digs = $"{DecoderCommon.Ascii(packet[19])}{DecoderCommon.Ascii(packet[20])}";
                                    SportType.HomePlayer4 = $"{DecoderCommon.Ascii(packet[21])}{DecoderCommon.Ascii(packet[22])}";
                                    SportType.HomePlayer4Kills = DecoderCommon.Ascii(packet[24]);
                                    SportType.HomePlayer4Digs = $"{DecoderCommon.Ascii(packet[25])}{DecoderCommon.Ascii(packet[26])}";
                                    SportType.HomePlayer5 = $"{DecoderCommon.Ascii(packet[27])}{DecoderCommon.Ascii(packet[28])}";
                                    SportType.HomePlayer5Kills = DecoderCommon.Ascii(packet[30]);
                                    SportType.HomePlayer5Digs = $"{DecoderCommon.Ascii(packet[31])}{DecoderCommon.Ascii(packet[32])}";
                                    SportType.HomePlayer6 = $"{DecoderCommon.Ascii(packet[33])}{DecoderCommon.Ascii(packet[34])}";
                                    SportType.HomePlayer6Kills = DecoderCommon.Ascii(packet[36]);
                                    SportType.HomePlayer6Digs = $"{DecoderCommon.Ascii(packet[37])}{DecoderCommon.Ascii(packet[38])}";
                                    break;
                                }
                            case 0x56 /* V */:
                                {
                                    // Visitor player records use exactly the same offsets as home
                                    // ones.
                                    SportType.GuestPlayer1 = $"{DecoderCommon.Ascii(packet[3])}{DecoderCommon.Ascii(packet[4])}";
                                    SportType.GuestPlayer1Kills = DecoderCommon.Ascii(packet[6]);
                                    SportType.GuestPlayer1Digs = $"{DecoderCommon.Ascii(packet[7])}{DecoderCommon.Ascii(packet[8])}";
                                    SportType.GuestPlayer2 = $"{DecoderCommon.Ascii(packet[9])}{DecoderCommon.Ascii(packet[10])}";
                                    SportType.GuestPlayer2Kills = DecoderCommon.Ascii(packet[12]);
                                    SportType.GuestPlayer2Digs = $"{DecoderCommon.Ascii(packet[13])}{DecoderCommon.Ascii(packet[14])}";
                                    SportType.GuestPlayer3 = $"{DecoderCommon.Ascii(packet[15])}{DecoderCommon.Ascii(packet[16])}";
                                    SportType.GuestPlayer3Kills = DecoderCommon.Ascii(packet[18]);
                                    SportType.GuestPlayer3Digs = $"{DecoderCommon.Ascii(packet[19])}{DecoderCommon.Ascii(packet[20])}";
                                    SportType.GuestPlayer4 = $"{DecoderCommon.Ascii(packet[21])}{DecoderCommon.Ascii(packet[22])}";
                                    SportType.GuestPlayer4Kills = DecoderCommon.Ascii(packet[24]);
                                    SportType.GuestPlayer4Digs = $"{DecoderCommon.Ascii(packet[25])}{DecoderCommon.Ascii(packet[26])}";
                                    SportType.GuestPlayer5 = $"{DecoderCommon.Ascii(packet[27])}{DecoderCommon.Ascii(packet[28])}";
                                    SportType.GuestPlayer5Kills = DecoderCommon.Ascii(packet[30]);
                                    SportType.GuestPlayer5Digs = $"{DecoderCommon.Ascii(packet[31])}{DecoderCommon.Ascii(packet[32])}";
                                    SportType.GuestPlayer6 = $"{DecoderCommon.Ascii(packet[33])}{DecoderCommon.Ascii(packet[34])}";
                                    SportType.GuestPlayer6Kills = DecoderCommon.Ascii(packet[36]);
                                    SportType.GuestPlayer6Digs = $"{DecoderCommon.Ascii(packet[37])}{DecoderCommon.Ascii(packet[38])}";
                                    break;
                                }
                        }
                        break;
                    }
                case 0x43 /* C */:
                    {
                        // The whole packet is passed on, so the clock helper reads its own
                        // offsets.
                        FairplayProSetBotClock(packet);
                        break;
                    }
            }

            // An unknown kind or side byte changes nothing but EventId, and the object is returned
            // as it was.
            return SportType;
        }
    }
}
