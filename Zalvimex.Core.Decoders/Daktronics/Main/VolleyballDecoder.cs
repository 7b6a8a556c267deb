/*
 * Decodes one 8500-protocol volleyball frame by switching on the packet ID in byte 0 and writing
 * the fields it carries onto the inherited Sport object, which is then returned. Byte 1 plus 5
 * gives the frame length used to guard each fixed offset. Frames are not independent: the main
 * clock frame (ID 12) picks its layout from the ClockMode left by the last ID 1 frame, so the
 * result depends on the order frames arrive. Fields absent from a frame keep their previous
 * values.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    /// <summary>
    /// Protocol decoder of Daktronics 8500 Volleyball Scoreboard
    /// </summary>
    internal class VolleyballDecoder : DecoderBase<Volleyball>
    {
        /// <summary>
        /// Decode the 8500 protocol packet and populate the Sport instance with the packets.
        /// Implementation only tries to read immediate changes in the frame and does not store
        /// the state for future decoding.
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public override Sport Decode(byte[] packet)
        {
            // Set event type
            Sport.EventId = EventType.Volleyball;

            // Determine the Data ID and Packet Length
            int packetId = packet[0];
            // For example, byte 1 of 17 gives a length of 22, which passes the > 21 guards that
            // the game-score and player frames need before reading up to index 20.
            int packetlength = packet[1] + 5;

            switch (packetId)
            {
                case 221:
                    // The payload is split evenly between the two names, with z = (byte 1 - 1) / 2
                    // using integer division. For example, byte 1 of 17 gives z = 8 and z2 = 12,
                    // so DakText gets offsets 4 to 11 for home and 12 to 19 for guest. Byte 1 of
                    // 18 gives the same z of 8.
                    int z = (packet[1] - 1) / 2;
                    int z2 = 4 + z;

                    Sport.HomeTeamName = DakText(packet, 4, 4 + z - 1);
                    Sport.GuestTeamName = DakText(packet, z2, z2 + z - 1);

                    break;
                case 1:
                    if (packetlength > 9)
                    {
                        // Byte 8 being zero selects '.', and any other value selects ':'. This
                        // stored mode decides how later ID 12 frames split their clock bytes.
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                    }

                    // The status needs byte 11, so packetlength must reach 13. Only bit 64 of that
                    // byte is examined, and the other bits are ignored.
                    if (packetlength > 12)
                    {
                        // Clock State
                        switch ((int)packet[11] & 64)
                        {
                            case 0: // Clock is stopped
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 64: // Clock is running
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                    }

                    break;
                case 17:
                    // The two timeout digits at bytes 13 and 14 are guarded separately, so a frame
                    // long enough for the home digit but not the guest one updates only the home
                    // timeout.
                    if (packetlength > 14)
                    {
                        Sport.HomeTimeout = Digit(packet[13]);
                    }

                    if (packetlength > 15)
                    {
                        Sport.GuestTimeout = Digit(packet[14]);
                    }

                    break;
                case 12: // Main Clock
                    // In '.' mode, bytes 5 to 7 are seconds tens, seconds ones and tenths, with
                    // minutes forced to '0'. If Digit gives 4, 5 and 7, Sport shows minutes 00,
                    // seconds 45 and tenths 7. Otherwise bytes 5 to 8 are minutes and seconds, and
                    // tenths are forced to '0'.
                    if (Sport.ClockMode == '.')
                    {
                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';
                        if (packetlength > 6)
                        {
                            Sport.ClockSecondTens = Digit(packet[5]);
                        }

                        if (packetlength > 7)
                        {
                            Sport.ClockSecondOnes = Digit(packet[6]);
                        }

                        if (packetlength > 8)
                        {
                            Sport.ClockTenthsSecond = Digit(packet[7]);
                        }
                    }
                    else
                    {
                        if (packetlength > 6)
                        {
                            Sport.ClockMinutesTens = Digit(packet[5]);
                        }

                        if (packetlength > 7)
                        {
                            Sport.ClockMinutesOnes = Digit(packet[6]);
                        }

                        if (packetlength > 8)
                        {
                            Sport.ClockSecondTens = Digit(packet[7]);
                        }

                        if (packetlength > 9)
                        {
                            Sport.ClockSecondOnes = Digit(packet[8]);
                        }

                        Sport.ClockTenthsSecond = '0';
                    }

                    // The score digits, serve flags, games won, game and set use the same offsets
                    // in both clock modes.
                    if (packetlength > 10)
                    {
                        Sport.HomeScoreTens = Digit(packet[9]);
                    }

                    if (packetlength > 11)
                    {
                        Sport.HomeScoreOnes = Digit(packet[10]);
                    }

                    if (packetlength > 12)
                    {
                        Sport.GuestScoreTens = Digit(packet[11]);
                    }

                    if (packetlength > 13)
                    {
                        Sport.GuestScoreOnes = Digit(packet[12]);
                    }

                    // Byte 13 packs both serve indicators: bit 4 marks the home side and bit 8 the
                    // guest side. A value of 12 puts '*' on both, and 0 clears both.
                    if (packetlength > 14)
                    {
                        Sport.HomeServe = ((int)packet[13] & 4) != 0 ? '*' : ' ';
                    }

                    if (packetlength > 14)
                    {
                        Sport.GuestServe = ((int)packet[13] & 8) != 0 ? '*' : ' ';
                    }

                    if (packetlength > 16)
                    {
                        Sport.HomeGamesWon = Digit(packet[15]);
                    }

                    if (packetlength > 17)
                    {
                        Sport.GuestGamesWon = Digit(packet[16]);
                    }

                    // Set is at byte 20 and game at byte 19, each with its own guard, so a frame
                    // that reaches index 19 but not 20 updates the game only.
                    if (packetlength > 21)
                    {
                        Sport.Set = Digit(packet[20]);
                    }

                    if (packetlength > 20)
                    {
                        Sport.Game = Digit(packet[19]);
                    }

                    break;
                case 15: // Game Scores
                    // All eight two-digit game scores are read together only once the frame
                    // reaches index 20, and shorter frames leave every game score unchanged. The
                    // bytes run home pair then guest pair for games 1 to 4.
                    if (packetlength > 21)
                    {
                        Sport.HomeScoreGame1 = $"{Digit(packet[5])}{Digit(packet[6])}";
                        Sport.GuestScoreGame1 = $"{Digit(packet[7])}{Digit(packet[8])}";
                        Sport.HomeScoreGame2 = $"{Digit(packet[9])}{Digit(packet[10])}";
                        Sport.GuestScoreGame2 = $"{Digit(packet[11])}{Digit(packet[12])}";
                        Sport.HomeScoreGame3 = $"{Digit(packet[13])}{Digit(packet[14])}";
                        Sport.GuestScoreGame3 = $"{Digit(packet[15])}{Digit(packet[16])}";
                        Sport.HomeScoreGame4 = $"{Digit(packet[17])}{Digit(packet[18])}";
                        Sport.GuestScoreGame4 = $"{Digit(packet[19])}{Digit(packet[20])}";
                    }

                    break;
                case 23: // Home Players 1-3
                    // Each three-player frame uses five bytes per player: two for the number, one
                    // for kills and two for digs, starting at bytes 5, 10 and 15.
                    if (packetlength > 21)
                    {
                        Sport.HomePlayer1 = $"{Digit(packet[5])}{Digit(packet[6])}";
                        Sport.HomePlayer1Kills = Digit(packet[7]);
                        Sport.HomePlayer1Digs = $"{Digit(packet[8])}{Digit(packet[9])}";
                        Sport.HomePlayer2 = $"{Digit(packet[10])}{Digit(packet[11])}";
                        Sport.HomePlayer2Kills = Digit(packet[12]);
                        Sport.HomePlayer2Digs = $"{Digit(packet[13])}{Digit(packet[14])}";
                        Sport.HomePlayer3 = $"{Digit(packet[15])}{Digit(packet[16])}";
                        Sport.HomePlayer3Kills = Digit(packet[17]);
                        Sport.HomePlayer3Digs = $"{Digit(packet[18])}{Digit(packet[19])}";
                    }

                    break;
                case 24: // Home Players 4-6
                    // Uses the same five-byte layout as home players 1-3, for home players 4-6.
                    if (packetlength > 21)
                    {
                        Sport.HomePlayer4 = $"{Digit(packet[5])}{Digit(packet[6])}";
                        Sport.HomePlayer4Kills = Digit(packet[7]);
                        Sport.HomePlayer4Digs = $"{Digit(packet[8])}{Digit(packet[9])}";
                        Sport.HomePlayer5 = $"{Digit(packet[10])}{Digit(packet[11])}";
                        Sport.HomePlayer5Kills = Digit(packet[12]);
                        Sport.HomePlayer5Digs = $"{Digit(packet[13])}{Digit(packet[14])}";
                        Sport.HomePlayer6 = $"{Digit(packet[15])}{Digit(packet[16])}";
                        Sport.HomePlayer6Kills = Digit(packet[17]);
                        Sport.HomePlayer6Digs = $"{Digit(packet[18])}{Digit(packet[19])}";
                    }

                    break;
                case 25: // Guest Players 1-3
                    // Uses the same five-byte layout, for guest players 1-3.
                    if (packetlength > 21)
                    {
                        Sport.GuestPlayer1 = $"{Digit(packet[5])}{Digit(packet[6])}";
                        Sport.GuestPlayer1Kills = Digit(packet[7]);
                        Sport.GuestPlayer1Digs = $"{Digit(packet[8])}{Digit(packet[9])}";
                        Sport.GuestPlayer2 = $"{Digit(packet[10])}{Digit(packet[11])}";
                        Sport.GuestPlayer2Kills = Digit(packet[12]);
                        Sport.GuestPlayer2Digs = $"{Digit(packet[13])}{Digit(packet[14])}";
                        Sport.GuestPlayer3 = $"{Digit(packet[15])}{Digit(packet[16])}";
                        Sport.GuestPlayer3Kills = Digit(packet[17]);
                        Sport.GuestPlayer3Digs = $"{Digit(packet[18])}{Digit(packet[19])}";
                    }

                    break;
                case 26: // Guest Players 4-6
                    // Uses the same five-byte layout, for guest players 4-6.
                    if (packetlength > 21)
                    {
                        Sport.GuestPlayer4 = $"{Digit(packet[5])}{Digit(packet[6])}";
                        Sport.GuestPlayer4Kills = Digit(packet[7]);
                        Sport.GuestPlayer4Digs = $"{Digit(packet[8])}{Digit(packet[9])}";
                        Sport.GuestPlayer5 = $"{Digit(packet[10])}{Digit(packet[11])}";
                        Sport.GuestPlayer5Kills = Digit(packet[12]);
                        Sport.GuestPlayer5Digs = $"{Digit(packet[13])}{Digit(packet[14])}";
                        Sport.GuestPlayer6 = $"{Digit(packet[15])}{Digit(packet[16])}";
                        Sport.GuestPlayer6Kills = Digit(packet[17]);
                        Sport.GuestPlayer6Digs = $"{Digit(packet[18])}{Digit(packet[19])}";
                    }

                    break;
                default:

                    break;
            }

            // Returned for every frame, including IDs no case handles, which only set EventId.
            return Sport;
        }
    }
}
