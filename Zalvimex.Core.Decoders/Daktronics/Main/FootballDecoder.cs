/*
 * Decodes football scoreboard packets into the Football object exposed as Sport. It handles pages
 * 1, 15 and 16 and ignores any other page byte. Byte 0 picks the page, and byte 1 plus 5 limits
 * which byte offsets are read, so a short packet updates only its leading fields and leaves the
 * rest of Sport unchanged. Page 1 records the clock format before calling SetClock. Page 15 calls
 * SetClock with that stored format, so its clock digits are read correctly only after a page 1 has
 * been decoded.
 */
using System;
namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    using Contracts;
    using Utilities;
    /// <summary>
    /// The Football decoder class.
    /// </summary>
    internal class FootballDecoder : DecoderBase<Football>, IDecoder
    {
        /// <summary>
        /// The Decode message.
        /// </summary>
        /// <param name="packet">Byte array packet.</param>
        /// <returns>Sport Object.</returns>
        public Sport Decode(byte[] packet)
        {
            // Stamped on every call, whatever the page.
            Sport.EventId = EventType.Football;
            int page = packet[0]; 
            // Guards read packet[i] when dataLength > i + 1. With packet[1] = 10, dataLength is
            // 15, so page 15 reads both home score digits and guest tens (packet[13]) but not
            // guest ones (packet[14]).
            int dataLength = packet[1] + 5;
            switch (page)
            {
                case 1:
                    if (dataLength > 10)
                    {
                        Sport.PlayClockTens = DecoderCommon.Digit(packet[9]);
                    }
                    if (dataLength > 11)
                    {
                        Sport.PlayClockOnes = DecoderCommon.Digit(packet[10]);
                    }
                    if (dataLength > 9)
                    {
                        // A zero byte 8 means the '.' seconds-and-tenths format, and any other
                        // value means ':' minutes-and-seconds. SetClock reads this value, so it is
                        // assigned first.
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                        SetClock(packet, dataLength);
                    }
                    if (dataLength > 12)
                    {
                        // Only bit 0x40 survives the mask, so one of the two cases always matches.
                        switch (packet[11] & 0x40)
                        {
                            case 0x00: // Running
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 0x40: // Stopped
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                    }
                    break;
                case 15:
                    // This call is unguarded because SetClock checks len for each byte it reads.
                    SetClock(packet, dataLength);
                    if (dataLength > 12)
                    {
                        Sport.HomeScoreTens = DecoderCommon.Digit(packet[11]);
                    }
                    if (dataLength > 13)
                    {
                        Sport.HomeScoreOnes = DecoderCommon.Digit(packet[12]);
                    }
                    if (dataLength > 14)
                    {
                        Sport.GuestScoreTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (dataLength > 15)
                    {
                        Sport.GuestScoreOnes = DecoderCommon.Digit(packet[14]);
                    }
                    if (dataLength > 18)
                    {
                        // Byte 17 is compared as a whole: 0x07 marks home possession and 0x38
                        // marks guest. Any other value blanks both markers.
                        Sport.HomePossession = packet[17] == 0x07 ? '<' : ' ';
                        Sport.GuestPossession = packet[17] == 0x38 ? '>' : ' ';
                    }
                    if (dataLength > 19)
                    {
                        Sport.HomeTimeouts = DecoderCommon.Digit(packet[18]);
                    }
                    if (dataLength > 20)
                    {
                        Sport.GuestTimeouts = DecoderCommon.Digit(packet[19]);
                    }
                    if (dataLength > 16)
                    {
                        // Quarter comes from byte 15 and needs packet[1] of at least 12.
                        Sport.Quarter = DecoderCommon.Digit(packet[15]);
                    }
                    break;
                case 16:
                    if (dataLength > 6)
                    {
                        // Ball position, down and yards to go occupy bytes 5 through 9, one digit
                        // each.
                        Sport.BallOnTens = DecoderCommon.Digit(packet[5]);
                    }
                    if (dataLength > 7)
                    {
                        Sport.BallOnOnes = DecoderCommon.Digit(packet[6]);
                    }
                    if (dataLength > 8)
                    {
                        Sport.Down = DecoderCommon.Digit(packet[7]);
                    }
                    if (dataLength > 9)
                    {
                        Sport.ToGoTens = DecoderCommon.Digit(packet[8]);
                    }
                    if (dataLength > 10)
                    {
                        Sport.ToGoOnes = DecoderCommon.Digit(packet[9]);
                    }                    
                    break;
            }

            return Sport;
        }
        /// <summary>
        /// Writes the game clock digits from byte 5 onward in the layout given by the stored
        /// ClockMode. Any byte beyond len leaves its field unchanged.
        /// </summary>
        private void SetClock(byte[] packet, int len)
        {
            // In '.' format, bytes 5 to 7 are seconds tens, seconds ones and tenths, and the
            // minutes are forced to '0'.
            if (Sport.ClockMode == '.')
            {
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                if (len > 6)
                {
                    Sport.ClockSecondTens = DecoderCommon.Digit(packet[5]);
                }
                if (len > 7)
                {
                    Sport.ClockSecondOnes = DecoderCommon.Digit(packet[6]);
                }
                if (len > 8)
                {
                    Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[7]);
                }
            }
            else
            {
                // In ':' format, bytes 5 to 8 are minute and second digits, and tenths is forced
                // to '0'.
                if (len > 6)
                {
                    Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                }
                if (len > 7)
                {
                    Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                }
                if (len > 8)
                {
                    Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                }
                if (len > 9)
                {
                    Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                }
                Sport.ClockTenthsSecond = '0';
            }
        }
    }
}
