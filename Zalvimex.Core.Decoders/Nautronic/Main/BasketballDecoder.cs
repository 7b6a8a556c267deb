/*
 * Decodes a basketball scoreboard packet into one long-lived Basketball object. The packet holds
 * length-prefixed records starting at byte 6, and each record opens with a two-byte id. Decode
 * walks the records and hands each one to UpdateSportDataPoint. That method switches on the id and
 * writes display characters into _sport, ignoring ids it does not list. The same object is updated
 * and returned on every call, so any field not carried by a packet keeps its earlier value. The
 * blank timeout-clock counter also carries over from one packet to the next.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Text;

namespace Zalvimex.Core.Decoders.Nautronic.Main
{
    /// <summary>
    /// One instance should decode one stream, because state from earlier packets stays in _sport
    /// and in the timeout counter.
    /// </summary>
    public class BasketballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        #region fields

        /// <summary>
        /// Created once in the constructor and returned by every Decode call, so each caller holds
        /// a reference to the same object, which later packets keep changing.
        /// </summary>
        private readonly Basketball _sport;

        /// <summary>
        /// Counts timeout-clock records in a row that carry the 0x0F marker. Ids 0x4013 and 0x4093
        /// share it, and a digit-bearing record of either id resets it to zero.
        /// </summary>
        private int _emptyConsecutiveTimeoutClockCounter;
        /// <summary>
        /// The timeout clock is blanked only once the counter goes above this value, on the
        /// eleventh marker record in a row. The home team-name loop also uses it as its character
        /// count.
        /// </summary>
        private const int MAX_CONSECUTIVE_EMPTY_TIMEOUT_CLOCK = 10;

        #endregion

        #region public functions

        public BasketballDecoder()
        {
            _sport = new Basketball();
            _emptyConsecutiveTimeoutClockCounter = 0;
        }

        /// <summary>
        /// Returns the shared _sport after applying every complete record. A short or malformed
        /// tail stops the walk but keeps any updates already made.
        /// </summary>
        public Sport Decode(byte[] packet)
        {    
            _sport.EventId = EventType.Basketball;

            try
            {
                // Bytes 0 to 5 are skipped, so the first length byte is read at offset 6.
                var startOfPoint = 6;

                while (startOfPoint < packet.Length)
                {
                    var nextPointLength = packet[startOfPoint];
                    // The walk stops at a record that runs past the end or is shorter than 3
                    // bytes. For example, a length byte of 4 at offset 6 needs a packet of at
                    // least 11 bytes. It copies bytes 7 to 10, and the next length byte is read at
                    // 11.
                    if ((startOfPoint + nextPointLength + 1 > packet.Length) || (nextPointLength < 3))
                        break;

                    // Each record's bytes are copied into their own array, without the length
                    // byte, so the id starts at index 0.
                    var dataPoint = new byte[nextPointLength];
                    Array.Copy(packet, startOfPoint + 1, dataPoint, 0, nextPointLength);

                    UpdateSportDataPoint(dataPoint);

                    startOfPoint += nextPointLength + 1;
                }
            }
            catch (Exception exception)
            {
                // The message is logged and the original exception is rethrown. A null packet or a
                // failure inside a handler therefore still reaches the caller, with _sport
                // possibly half updated.
                Debug.Print("PacketDecoders.NautronicNg22Decoder: " + exception.Message);
                throw;
            }

            return _sport;
        }

        #endregion

        #region private functions

        /// <summary>
        /// Byte 0 is the high byte of the id and byte 1 the low byte. Each case checks that the
        /// record is long enough before indexing past byte 2. Fields are changed only when
        /// NautronicDigit returns true.
        /// </summary>
        private void UpdateSportDataPoint(byte[] subPacket)
        {
            // For example, bytes 0x40 and 0x0C give 0x400C, which is the game clock case.
            var pointId = ((subPacket[0] << 8) | subPacket[1]);

            var digit = ' ';

            switch (pointId)
            {
                // Game clock. The digit at (0,3) chooses the format. If it is not blank, the four
                // digits are minutes and seconds shown with ':'. If it is blank, the first three
                // digits are seconds and tenths shown with '.', with minutes forced to "00".
                case 0x400C:
                    {
                        if (!NautronicDigit(subPacket, 0, 3, ref digit))
                            break;

                        // In this branch the tenths are always set to '0', so a value left over
                        // from the tenths format is cleared.
                        if (digit != ' ')
                        {
                            if (NautronicDigit(subPacket, 0, 0, ref digit))
                                _sport.ClockMinutesTens = digit;

                            if (NautronicDigit(subPacket, 0, 1, ref digit))
                                _sport.ClockMinutesOnes = digit;

                            if (NautronicDigit(subPacket, 0, 2, ref digit))
                                _sport.ClockSecondTens = digit;

                            if (NautronicDigit(subPacket, 0, 3, ref digit))
                                _sport.ClockSecondOnes = digit;

                            _sport.ClockMode = ':';
                            _sport.ClockTenthsSecond = '0';
                        }
                        else
                        {
                            // For example, digits '4', '5' and '7', with a blank in the fourth
                            // place, become 00, seconds 45, tenths 7, and mode '.'.
                            _sport.ClockMinutesTens = '0';
                            _sport.ClockMinutesOnes = '0';
                            if (NautronicDigit(subPacket, 0, 0, ref digit))
                                _sport.ClockSecondTens = digit;

                            if (NautronicDigit(subPacket, 0, 1, ref digit))
                                _sport.ClockSecondOnes = digit;

                            if (NautronicDigit(subPacket, 0, 2, ref digit))
                                _sport.ClockTenthsSecond = digit;

                            _sport.ClockMode = '.';
                        }

                        if (!NautronicDigit(subPacket, 1, 2, ref digit))
                            break;

                        // Only a '6' at (1,2) marks the clock as 'R'. Any other digit gives 'S'.
                        _sport.InternalClockStatus = digit == '6' ? 'R' : 'S';

                        break;
                    }
                case 0x4000:
                    {
                        // The hundreds digit shows as blank when the digit is '0' and as '1' for
                        // any other value. This branch never produces '2' or higher.
                        if (NautronicDigit(subPacket, 1, 1, ref digit))
                            _sport.HomeScoreHundreds = digit == '0' ? ' ' : '1';

                        if (NautronicDigit(subPacket, 0, 0, ref digit))
                            _sport.HomeScoreTens = digit;

                        if (!NautronicDigit(subPacket, 0, 1, ref digit))
                            break;
                        _sport.HomeScoreOnes = digit;

                        break;
                    }
                case 0x407C:
                    {
                        // Guest score takes the same form as the home score, but from positions
                        // (1,5), (0,4) and (0,5) instead.
                        if (NautronicDigit(subPacket, 1, 5, ref digit))
                            _sport.GuestScoreHundreds = digit == '0' ? ' ' : '1';
                        if (NautronicDigit(subPacket, 0, 4, ref digit))
                            _sport.GuestScoreTens = digit;

                        if (!NautronicDigit(subPacket, 0, 5, ref digit))
                            break;
                        _sport.GuestScoreOnes = digit;

                        break;
                    }
                case 0x4006:
                    {
                        // One record carries the period in (0,1) and the shot clock tens and ones
                        // in (0,2) and (0,3).
                        if (NautronicDigit(subPacket, 0, 1, ref digit))
                            _sport.Period = digit;
                        if (NautronicDigit(subPacket, 0, 2, ref digit))
                            _sport.ShotClockSecondTens = digit;

                        if (!NautronicDigit(subPacket, 0, 3, ref digit))
                            break;
                        _sport.ShotClockSecondOnes = digit;

                        break;
                    }
                case 0x4013:
                    {
                        // The upper nibble of byte 3 picks the form. 0x20 means the record has
                        // digits, which are written and also reset the blank counter. A byte 3 of
                        // exactly 0x0F counts toward blanking. Any other value leaves everything
                        // as it is.
                        if ((subPacket.Length > 4) && ((subPacket[3] & 0xF0) == 0x20))
                        {
                            if (NautronicDigit(subPacket, 0, 0, ref digit))
                                _sport.TimeoutClockMinutesOnes = digit;
                            if (NautronicDigit(subPacket, 0, 1, ref digit))
                                _sport.TimeoutClockSecondTens = digit;
                            if (NautronicDigit(subPacket, 0, 2, ref digit))
                                _sport.TimeoutClockSecondOnes = digit;

                            _emptyConsecutiveTimeoutClockCounter = 0;
                        }
                        else if (((subPacket.Length > 4) && ((subPacket[3] & 0xFF) == 0x0F)))
                        {
                            // A single blank record does not clear the display. Only a run of more
                            // than ten in a row does, and a count above the limit blanks the
                            // display again on each further record.
                            ++_emptyConsecutiveTimeoutClockCounter;
                            if (_emptyConsecutiveTimeoutClockCounter > MAX_CONSECUTIVE_EMPTY_TIMEOUT_CLOCK)
                            {
                                _sport.TimeoutClockMinutesOnes = ' ';
                                _sport.TimeoutClockSecondTens = ' ';
                                _sport.TimeoutClockSecondOnes = ' ';
                            }
                        }
                        else
                            break;

                        break;
                    }
                // Same handling as 0x4013, and it shares the same counter. Blank records from
                // either id therefore add to one run.
                case 0x4093:
                    {
                        if ((subPacket.Length > 4) && ((subPacket[3] & 0xF0) == 0x20))
                        {
                            if (NautronicDigit(subPacket, 0, 0, ref digit))
                                _sport.TimeoutClockMinutesOnes = digit;
                            if (NautronicDigit(subPacket, 0, 1, ref digit))
                                _sport.TimeoutClockSecondTens = digit;
                            if (NautronicDigit(subPacket, 0, 2, ref digit))
                                _sport.TimeoutClockSecondOnes = digit;

                            _emptyConsecutiveTimeoutClockCounter = 0;
                        }
                        else if (((subPacket.Length > 4) && ((subPacket[3] & 0xFF) == 0x0F)))
                        {
                            ++_emptyConsecutiveTimeoutClockCounter;
                            if (_emptyConsecutiveTimeoutClockCounter > MAX_CONSECUTIVE_EMPTY_TIMEOUT_CLOCK)
                            {
                                _sport.TimeoutClockMinutesOnes = ' ';
                                _sport.TimeoutClockSecondTens = ' ';
                                _sport.TimeoutClockSecondOnes = ' ';
                            }
                        }
                        else
                            break;

                        break;
                    }

                case 0x4020:
                    {
                        // A record needs at least 15 bytes before the ten digit positions are
                        // read.
                        if (subPacket.Length <= 14)
                            break;

                        // Digit positions are paired in order, so 0 and 1 form player 1 and 8 and
                        // 9 form player 5. The overload without ref is used here, and it fills
                        // each string no matter what the bool overloads would report.
                        _sport.HomePlayer1 = $"{NautronicDigit(subPacket, 0, 0)}{NautronicDigit(subPacket, 0, 1)}";
                        _sport.HomePlayer2 = $"{NautronicDigit(subPacket, 0, 2)}{NautronicDigit(subPacket, 0, 3)}";
                        _sport.HomePlayer3 = $"{NautronicDigit(subPacket, 0, 4)}{NautronicDigit(subPacket, 0, 5)}";
                        _sport.HomePlayer4 = $"{NautronicDigit(subPacket, 0, 6)}{NautronicDigit(subPacket, 0, 7)}";
                        _sport.HomePlayer5 = $"{NautronicDigit(subPacket, 0, 8)}{NautronicDigit(subPacket, 0, 9)}";

                        break;
                    }

                case 0x40A0:
                    {
                        if (subPacket.Length <= 14)
                            break;

                        _sport.GuestPlayer1 = $"{NautronicDigit(subPacket, 0, 0)}{NautronicDigit(subPacket, 0, 1)}";
                        _sport.GuestPlayer2 = $"{NautronicDigit(subPacket, 0, 2)}{NautronicDigit(subPacket, 0, 3)}";
                        _sport.GuestPlayer3 = $"{NautronicDigit(subPacket, 0, 4)}{NautronicDigit(subPacket, 0, 5)}";
                        _sport.GuestPlayer4 = $"{NautronicDigit(subPacket, 0, 6)}{NautronicDigit(subPacket, 0, 7)}";
                        _sport.GuestPlayer5 = $"{NautronicDigit(subPacket, 0, 8)}{NautronicDigit(subPacket, 0, 9)}";

                        break;
                    }

                case 0x4050:
                    {
                        if (subPacket.Length <= 14)
                            break;

                        _sport.HomePlayer1Points = $"{NautronicDigit(subPacket, 0, 0)}{NautronicDigit(subPacket, 0, 1)}";
                        _sport.HomePlayer2Points = $"{NautronicDigit(subPacket, 0, 2)}{NautronicDigit(subPacket, 0, 3)}";
                        _sport.HomePlayer3Points = $"{NautronicDigit(subPacket, 0, 4)}{NautronicDigit(subPacket, 0, 5)}";
                        _sport.HomePlayer4Points = $"{NautronicDigit(subPacket, 0, 6)}{NautronicDigit(subPacket, 0, 7)}";
                        _sport.HomePlayer5Points = $"{NautronicDigit(subPacket, 0, 8)}{NautronicDigit(subPacket, 0, 9)}";

                        break;
                    }

                case 0x40D0:
                    {
                        if (subPacket.Length <= 14)
                            break;

                        _sport.GuestPlayer1Points = $"{NautronicDigit(subPacket, 0, 0)}{NautronicDigit(subPacket, 0, 1)}";
                        _sport.GuestPlayer2Points = $"{NautronicDigit(subPacket, 0, 2)}{NautronicDigit(subPacket, 0, 3)}";
                        _sport.GuestPlayer3Points = $"{NautronicDigit(subPacket, 0, 4)}{NautronicDigit(subPacket, 0, 5)}";
                        _sport.GuestPlayer4Points = $"{NautronicDigit(subPacket, 0, 6)}{NautronicDigit(subPacket, 0, 7)}";
                        _sport.GuestPlayer5Points = $"{NautronicDigit(subPacket, 0, 8)}{NautronicDigit(subPacket, 0, 9)}";

                        break;
                    }

                // Possession comes from (1,0). '1' shows '<' for home only, '0' shows '>' for
                // guest only, and any other digit blanks both.
                case 0x8005:
                    {
                        if (!NautronicDigit(subPacket, 1, 0, ref digit))
                            break;

                        _sport.HomePossession = digit == '1' ? '<' : ' ';
                        _sport.GuestPossession = digit == '0' ? '>' : ' ';

                        break;
                    }

                case 0x8007:
                    {
                        if (subPacket.Length < 3)
                            break;

                        // The raw byte 2 is passed to NautronicFoul. The guest case 0x8087 does
                        // the same.
                        _sport.HomeFoulOnes = NautronicFoul(subPacket[2]);

                        break;
                    }

                case 0x8087:
                    {
                        if (subPacket.Length < 3)
                            break;

                        _sport.GuestFoulOnes = NautronicFoul(subPacket[2]);

                        break;
                    }
                case 0x8080:
                    {
                        if (subPacket.Length < 4)
                            break;

                        // Timeout counts read byte 2 but require at least 4 bytes. Home 0x8000
                        // below checks the same way.
                        _sport.GuestTimeouts = NautronicTimeout(subPacket[2]);

                        break;
                    }

                case 0x8000:
                    {
                        if (subPacket.Length >= 4)
                            _sport.HomeTimeouts = NautronicTimeout(subPacket[2]);

                        break;
                    }

                case 0xC0D3:
                    // Byte 2 picks the team: 0x00 is home and 0x80 is guest. Any other value
                    // changes nothing.
                    if (subPacket[2] == 0x00)
                    {
                        // Ten ASCII characters are read from bytes 8 to 17, so 18 bytes are
                        // needed.
                        if (subPacket.Length < 18)
                            break;

                        var stringBuilder = new StringBuilder();
                        for (var i = 0; i < MAX_CONSECUTIVE_EMPTY_TIMEOUT_CLOCK; i++)
                            stringBuilder.Append(Ascii(subPacket[i+8]));
                        var name = stringBuilder.ToString();
                        // With an empty array, String.TrimStart removes leading whitespace.
                        // Trailing padding is kept.
                        name = name.TrimStart(new char[] { });
                        _sport.HomeTeamName = name;
                    }
                    else if (subPacket[2] == 0x80)
                    {
                        // The guest name reads twenty characters from bytes 8 to 27, so 28 bytes
                        // are needed.
                        if (subPacket.Length < 28)
                            break;

                        var stringBuilder = new StringBuilder();
                        for (var i = 0; i < 20; i++)
                            stringBuilder.Append(Ascii(subPacket[i+8]));
                        var name = stringBuilder.ToString();
                        name = name.TrimStart(new char[] { });
                        _sport.GuestTeamName = name;
                    }
                    break;
            }
        }

        #endregion
    }
}
