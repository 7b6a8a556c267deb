/*
 * Decodes football scoreboard packets into the Football object held as Sport. Byte 0 picks the
 * page, and byte 1 plus 5 limits which bytes are read, so each recognised page writes only the
 * fields it carries and leaves the rest of Sport as they were. Page 1 stores the clock format and
 * then calls SetClock to fill the game clock digits. Page 15 calls SetClock with whatever
 * ClockMode the latest page 1 left, so a page 1 must be decoded first for page 15's clock digits
 * to land in the right fields. Any page without a case changes only EventId.
 */
using System;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The Football decoder class.
    /// </summary>
    internal class Football6103Decoder : DecoderBase<Football>, IDecoder
    {
        /// <summary>
        /// The Decode message.
        /// </summary>
        /// <param name="packet">Byte array packet.</param>
        /// <returns>Sport Object.</returns>
        public Sport Decode(byte[] packet)
        {
            // Set on every call, even for an unrecognised page, so the returned object always
            // reports football.
            Sport.EventId = EventType.Football;
            int page = packet[0]; 

            // Most guards below read packet[i] only when dataLength > i + 1, which means packet[1]
            // > i - 4. With packet[1] = 6, dataLength is 11, so page 1 reads packet[9] but not
            // packet[10].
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
                        // A zero byte 8 selects the '.' format (seconds and tenths) and any other
                        // value selects ':' (minutes and seconds). This must come before SetClock,
                        // because SetClock branches on ClockMode.
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                        SetClock(packet, dataLength);
                    }

                    if (dataLength > 12)
                    {
                        // Masking with 0x40 leaves only 0 or 0x40, so exactly one case runs: a
                        // clear bit gives 'R' and a set bit gives 'S'.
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
                case 220:
                    if (dataLength > 15)
                    {
                        // Byte 14 is compared as a whole value: 0x40 marks home and 0x80 marks
                        // guest. Any other value, including 0xC0, blanks both markers.
                        Sport.HomePossession = packet[14] == 0x40 ? '<' : ' ';
                        Sport.GuestPossession = packet[14] == 0x80 ? '>' : ' ';
                    }

                    break;
                case 15:
                    // This call needs no guard because SetClock checks len before each byte it
                    // reads.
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
                        // This is the same whole-byte possession test as page 220, but 0x07 marks
                        // home and 0x38 marks guest; any other value blanks both.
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

                    break;
                case 16:
                    if (dataLength > 6)
                    {
                        // Ball position, down and yards to go take one digit per byte from bytes 5
                        // through 9.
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
                case 12:
                    if (dataLength > 21)
                    {
                        // Quarter is written here from byte 20 and by page 13 from byte 13, so
                        // whichever page arrives last wins. Timeouts likewise come from either
                        // page 15 or page 14.
                        Sport.Quarter = DecoderCommon.Digit(packet[20]);
                    }
                    break;
                case 14:
                    if (dataLength > 7)
                    {
                        Sport.HomeTimeouts = DecoderCommon.Digit(packet[7]);
                    }

                    if (dataLength > 13)
                    {
                        Sport.GuestTimeouts = DecoderCommon.Digit(packet[13]);
                    }
                    break;
                case 13:
                    if (dataLength > 13)
                    {
                        Sport.Quarter = DecoderCommon.Digit(packet[13]);
                    }
                    break;
            }

            return Sport;
        }

        /// <summary>
        /// Fills the game clock digits from byte 5 onward, using the layout chosen by
        /// Sport.ClockMode. len is the packet[1] + 5 value, so in a short packet the later digits
        /// keep their old values.
        /// </summary>
        private void SetClock(byte[] packet, int len)
        {
            // In '.' format, bytes 5, 6 and 7 are seconds tens, seconds ones and tenths, and both
            // minute digits become '0'. For example, if Digit gives '4', '2' and '7', the clock
            // holds minutes 0 0, seconds 4 2 and tenths 7.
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
                // In ':' format, bytes 5 through 8 are minutes tens, minutes ones, seconds tens
                // and seconds ones, and tenths is forced to '0'.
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
