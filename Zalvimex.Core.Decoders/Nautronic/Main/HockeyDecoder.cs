/*
 * Decodes Nautronic hockey packets into one HockeyLacrosse object, which every Decode call updates
 * and returns. Decode skips a six-byte header and walks through length-prefixed sub-packets,
 * passing each one to UpdateSportDataPoint. That method builds a 16-bit id from the first two
 * bytes and writes the score, clock, penalty, timeout or team-name fields for that id. Digits come
 * through the DecoderCommon helpers, and most fields are written only when NautronicDigit returns
 * true, so earlier values persist when a digit is missing.
 */
namespace Zalvimex.Core.Decoders.Nautronic.Main
{
    using System;
    using System.Text;
    using Contracts;
    using Entities;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    /// The Hockey class. 
    /// </summary>
    public class HockeyDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Data point in the hockey sport object
        /// </summary>
        private readonly HockeyLacrosse _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="HockeyDecoder"/> class.
        /// </summary>
        public HockeyDecoder() => _sport = new HockeyLacrosse();

        /// <inheritdoc />
        /// <summary>
        /// Main method to break up and decode the sub packets in the entire packet.
        /// </summary>
        /// <param name="packet">Packet to be decoded.</param>
        /// <returns>Returns the decoded packet <see cref="Sport" /> object.</returns>
        public Sport Decode(byte[] packet)
        {
            // Always update event id
            _sport.EventId = EventType.Hockey;

            // The packet is too short to hold sub-packets, so only the event id is refreshed and
            // the existing state is returned.
            if (packet.Length <= 2)
            {
                return _sport;
            }

            try
            {
                // Bytes 0–5 are header and are not read here; byte 6 holds the first sub-packet's
                // length.
                var index = 6;

                while (index < packet.Length)
                {
                    // The length counts the bytes after the length byte, not the length byte
                    // itself.
                    var subPacketLength = packet[index];

                    // Index greater than packet length in the next cycle, that means there is no more subPackets. Break out of while loop.
                    if (index + subPacketLength + 1 > packet.Length || subPacketLength < 3)
                    {
                        // The first truncated sub-packet, or one under 3 bytes, ends the walk, and
                        // the remaining bytes are ignored. Three bytes cover the two id bytes plus
                        // subPacket[2], which the timeout cases read directly.
                        break;
                    }

                    var subPacket = new byte[subPacketLength];
                    // Worked case: index 6, length 10 and a 20-byte packet pass the check, since 6
                    // + 10 + 1 = 17. Bytes 7–16 are copied, and the next length is read at 17.
                    Array.Copy(packet, index + 1, subPacket, 0, subPacketLength);
                    UpdateSportDataPoint(subPacket);
                    index += subPacketLength + 1;
                }
            }
            catch (Exception e)
            {
                Debug.Print($"PacketDecoders.NautronicNg22Decoder: {e.Message}");
                // The exception reaches the caller after logging; fields already written by
                // earlier sub-packets stay in the shared object.
                throw;
            }

            return _sport;
        }

        /// <summary>
        /// Updates <see cref="Sport"/> data point with respect to sub packet.
        /// </summary>
        /// <param name="subPacket">sub packet bytes to be decoded</param>
        private void UpdateSportDataPoint(byte[] subPacket)
        {
            // The id is big-endian: bytes 0x40 and 0x0C give 0x400C. Ids not handled in the switch
            // leave the state unchanged.
            var packetId = (ushort)((subPacket[0] * 256) + subPacket[1]);
            // Every NautronicDigit call in this method reuses this variable; a field is assigned
            // only inside a true branch.
            char nautronicChar = ' ';

            switch (packetId)
            {
                // Home score comes from digits 0–1, home shots on goal from 4–5 and period from 7;
                // no hundreds field is written.
                case 0x4000:
                    // We always update Home Score.
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 0, ref nautronicChar))
                    {
                        _sport.HomeScoreTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 1, ref nautronicChar))
                    {
                        _sport.HomeScoreOnes = nautronicChar;
                    }

                    // We always update Home SOG.
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 4, ref nautronicChar))
                    {
                        _sport.HomeShotOnGoalTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 5, ref nautronicChar))
                    {
                        _sport.HomeShotOnGoalOnes = nautronicChar;
                    }

                    // We always update Period.
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 7, ref nautronicChar))
                    {
                        // In this switch, period is taken only from this id.
                        _sport.Period = nautronicChar;
                    }

                    break;
                // Clock minutes and seconds come from digits 0–3. No tenths are set here, and the
                // mode is set to ':' even when no digit decodes.
                case 0x400C:
                    // We always update Clock.
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 0, ref nautronicChar))
                    {
                        _sport.ClockMinutesTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 1, ref nautronicChar))
                    {
                        _sport.ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 2, ref nautronicChar))
                    {
                        _sport.ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 3, ref nautronicChar))
                    {
                        _sport.ClockSecondOnes = nautronicChar;
                    }

                    // Run status comes from NautronicDigit(subPacket, 1, 2): '6' becomes 'R' and
                    // any other digit 'S'. If that digit fails to decode, the status keeps its
                    // last value.
                    if (DecoderCommon.NautronicDigit(subPacket, 1, 2, ref nautronicChar))
                    {
                        _sport.InternalClockStatus = nautronicChar == '6' ? 'R' : 'S';
                    }

                    _sport.ClockMode = ':';
                    break;
                // Three home penalty slots of five digits each, at 0–4, 5–9 and 10–14. Each slot
                // has two digits for the player number, then the minute ones and the two seconds
                // digits. Only one minute digit is carried, so the minute tens is set blank.
                case 0x4011:
                    // We always update Home Player 1
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 0, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer1Tens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 1, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer1Ones = nautronicChar;
                    }

                    _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 2, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer1ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 3, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer1ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 4, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer1ClockSecondOnes = nautronicChar;
                    }

                    // We always update Home Player 2
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 5, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer2Tens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 6, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer2Ones = nautronicChar;
                    }

                    // As for player 1, the minute tens is blanked on every such sub-packet, even
                    // when no digit decodes.
                    _sport.HomePenaltyPlayer2ClockMinutesTens = ' ';

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 7, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer2ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 8, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer2ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 9, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer2ClockSecondOnes = nautronicChar;
                    }

                    // We always update Home Player 3
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 10, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer3Tens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 11, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer3Ones = nautronicChar;
                    }

                    _sport.HomePenaltyPlayer3ClockMinutesTens = ' ';

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 12, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer3ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 13, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer3ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 14, ref nautronicChar))
                    {
                        _sport.HomePenaltyPlayer3ClockSecondOnes = nautronicChar;
                    }

                    break;
                // This id writes the guest timeout counts together with the home players' penalty
                // types.
                case 0x8000:
                    // We always update Full timeouts remaining
                    _sport.GuestFullTimeoutsRemaining = DecoderCommon.NautronicTimeout(subPacket[2]);

                    // We always update Partial timeouts remaining
                    _sport.GuestPartialTimeoutsRemaining = ' ';

                    // We always update HomePlayerNPenaltyType
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 2, ref nautronicChar))
                    {
                        // NautronicPenalty turns each penalty digit into two characters, stored as
                        // type 1 and type 2. Digits 2, 4 and 6 serve players 1–3.
                        _sport.HomePlayer1PenaltyType1 = DecoderCommon.NautronicPenalty(nautronicChar)[0];
                        _sport.HomePlayer1PenaltyType2 = DecoderCommon.NautronicPenalty(nautronicChar)[1];
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 4, ref nautronicChar))
                    {
                        _sport.HomePlayer2PenaltyType1 = DecoderCommon.NautronicPenalty(nautronicChar)[0];
                        _sport.HomePlayer2PenaltyType2 = DecoderCommon.NautronicPenalty(nautronicChar)[1];
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 6, ref nautronicChar))
                    {
                        _sport.HomePlayer3PenaltyType1 = DecoderCommon.NautronicPenalty(nautronicChar)[0];
                        _sport.HomePlayer3PenaltyType2 = DecoderCommon.NautronicPenalty(nautronicChar)[1];
                    }

                    break;
                // Guest penalty slots use the same digit layout as the home slots under 0x4011.
                case 0x4091:
                    // We always update Guest Player 1
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 0, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer1Tens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 1, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer1Ones = nautronicChar;
                    }

                    // The minute tens is blanked on every 0x4091 sub-packet, as in the home slots.
                    _sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 2, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer1ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 3, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer1ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 4, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer1ClockSecondOnes = nautronicChar;
                    }

                    // We always update Guest Player 2
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 5, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer2Tens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 6, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer2Ones = nautronicChar;
                    }

                    _sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 7, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer2ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 8, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer2ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 9, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer2ClockSecondOnes = nautronicChar;
                    }

                    // We always update Guest Player 3
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 10, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer3Tens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 11, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer3Ones = nautronicChar;
                    }

                    _sport.GuestPenaltyPlayer3ClockMinutesTens = ' ';

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 12, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer3ClockMinutesOnes = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 13, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer3ClockSecondTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 14, ref nautronicChar))
                    {
                        _sport.GuestPenaltyPlayer3ClockSecondOnes = nautronicChar;
                    }

                    break;
                case 0xC0D3:
                    // Byte 2 picks the side: 0x80 for guest, 0x00 for home; any other value writes
                    // no name.
                    switch (subPacket[2])
                    {
                        case 0x80:
                            // The guest name reads twenty bytes from offset eight, so 28 bytes
                            // are required.
                            if (subPacket.Length < 28) break;
                            StringBuilder sbGuestTeamName = new StringBuilder();

                            for (int i = 0; i < 20; i++)
                            {
                                // Each byte is turned into a character by Ascii. There is no stop
                                // byte, so all twenty positions are taken.
                                sbGuestTeamName.Append(Ascii(subPacket[i + 8]));
                            }

                            // TrimStart drops leading whitespace such as left padding; trailing
                            // padding stays in the name.
                            string guestTeamName = sbGuestTeamName.ToString().TrimStart();
                            _sport.GuestTeamName = guestTeamName;
                            break;
                        case 0x00:
                            // The home name reads only eight bytes from offset eight, unlike the
                            // twenty used for the guest name, so 16 bytes are required.
                            if (subPacket.Length < 16) break;
                            StringBuilder sbHomeTeamName = new StringBuilder();

                            for (int i = 0; i < 8; i++)
                            {
                                // Eight characters for the home name, read from the same offset as
                                // the guest name.
                                sbHomeTeamName.Append(Ascii(subPacket[i + 8]));
                            }

                            string homeTeamName = sbHomeTeamName.ToString().TrimStart();
                            _sport.HomeTeamName = homeTeamName;
                            break;
                    }

                    break;
                // Mirrors 0x8000: home timeout counts come from byte 2 with a blank partial count,
                // and the guest players' penalty types come from digits 2, 4 and 6.
                case 0x8080:
                    // We always update Full timeouts remaining
                    _sport.HomeFullTimeoutsRemaining = DecoderCommon.NautronicTimeout(subPacket[2]);

                    // We always update Partial timeouts remaining
                    _sport.HomePartialTimeoutsRemaining = ' ';

                    // We always update GuestPlayerNPenaltyType
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 2, ref nautronicChar))
                    {
                        _sport.GuestPlayer1PenaltyType1 = DecoderCommon.NautronicPenalty(nautronicChar)[0];
                        _sport.GuestPlayer1PenaltyType2 = DecoderCommon.NautronicPenalty(nautronicChar)[1];
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 4, ref nautronicChar))
                    {
                        _sport.GuestPlayer2PenaltyType1 = DecoderCommon.NautronicPenalty(nautronicChar)[0];
                        _sport.GuestPlayer2PenaltyType2 = DecoderCommon.NautronicPenalty(nautronicChar)[1];
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 6, ref nautronicChar))
                    {
                        _sport.GuestPlayer3PenaltyType1 = DecoderCommon.NautronicPenalty(nautronicChar)[0];
                        _sport.GuestPlayer3PenaltyType2 = DecoderCommon.NautronicPenalty(nautronicChar)[1];
                    }

                    break;
                // Guest score comes from digits 4–5 and guest shots on goal from 8–9; digits 0–3
                // and 6–7 are not read.
                case 0x407C:
                    // We always update Guest Score.
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 4, ref nautronicChar))
                    {
                        _sport.GuestScoreTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 5, ref nautronicChar))
                    {
                        _sport.GuestScoreOnes = nautronicChar;
                    }

                    // We always update Guest SOG.
                    if (DecoderCommon.NautronicDigit(subPacket, 0, 8, ref nautronicChar))
                    {
                        _sport.GuestShotOnGoalTens = nautronicChar;
                    }

                    if (DecoderCommon.NautronicDigit(subPacket, 0, 9, ref nautronicChar))
                    {
                        _sport.GuestShotOnGoalOnes = nautronicChar;
                    }

                    break;
            }
        }
    }
}
