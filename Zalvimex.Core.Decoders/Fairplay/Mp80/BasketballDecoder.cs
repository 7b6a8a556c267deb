/*
 * Decodes one MP80 basketball packet by updating a single Basketball object. The decoder creates
 * that object once and returns it from every call, so any field a packet does not carry keeps the
 * value an earlier packet set. A 32-byte packet that opens with 0x3F 0xD0 carries the two team
 * names as text. Any other packet is read as two-byte pairs, each holding a 12-bit command and a
 * 4-bit value, and the switch writes the value to one scoreboard field. The clock mode set by
 * command 0x0A is kept between pairs and packets, and it decides where the clock digits from
 * commands 0x07 to 0x09 are stored.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    //////////////////////////////////////////////////////////////////////////////////////
    ///         
    ///     Fairplay MP80 Basketball Packet Decoder
    /// 
    //////////////////////////////////////////////////////////////////////////////////////

    public class BasketballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        /// <summary>
        /// Only the constructor assigns this object. Decode overwrites single fields in place, so a
        /// caller that keeps the returned reference also sees the changes made by later packets.
        /// </summary>
        readonly Basketball _sport;
        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            // This is set on every call, for name packets and data packets alike, so the result
            // always carries the basketball event type.
            _sport.EventId = EventType.Basketball;

            // This counts whole pairs. The loop below stops one pair short, so the last two bytes
            // (the checksum in the Protocol framing) are never read as a command, and neither is a
            // trailing odd byte. Example: a 30-byte packet gives 15 pairs, and pairs 0 to 13 are
            // read.
            var iterations = packet.Length / 2;
            // Only a packet of exactly 32 bytes with this two-byte header takes the names branch,
            // and none of its bytes are then decoded as commands.
            if (packet.Length == 32 && packet[0] == 0x3f && packet[1] == 0xD0)
            {
                try
                {
                    var currCharHex = new System.Text.StringBuilder();
                    // The home name starts at offset 6. A byte index is wide enough because the
                    // packet is exactly 32 bytes long.
                    var index = (byte)6;
                    // The home name ends at 0x00 or a line feed 0x0A. If neither appears before
                    // byte 31, indexing past the end throws, and the catch below leaves both names
                    // unchanged.
                    while (packet[index] != 0x00 && packet[index] != 0x0a)
                    {
                        currCharHex.Append((char)packet[index]);
                        index++;
                    }
                    _sport.HomeTeamName = currCharHex.ToString();

                    currCharHex.Clear();
                    // Steps over the byte that ended the home name, so the guest name begins right
                    // after it.
                    index++;
                    // The guest name ends at 0x00 or a carriage return 0x0D. Any 0x0A bytes met
                    // before that are skipped rather than copied.
                    while (packet[index] != 0x00 && packet[index] != 0x0d)
                    {
                        if (packet[index] != 0x0a)
                            currCharHex.Append((char)packet[index]);
                        index++;
                    }
                    _sport.GuestTeamName = currCharHex.ToString();
                }
                catch (System.Exception ex)
                {
                    // The error is only printed, and Decode still returns the sport. If the guest
                    // loop overran, the home name has already been replaced and the guest name is
                    // unchanged.
                    Debug.Print("FairPlay MP80 - " + ex.Message + ex.StackTrace);
                }
            }
            else
            {

                for (var i = 0; i < iterations - 1; i++)
                {
                    var index = i * 2;
                    // The first byte becomes the high 8 bits of the command and the top nibble of
                    // the second byte its low 4 bits. Example: the bytes 0x10 0x41 give (0x1000 |
                    // 0x40) >> 4 = 0x104, which is home possession.
                    var command = ((packet[index] << 8 | (packet[index + 1] & 0xF0))) >> 4;
                    // The value is the low nibble of the second byte; for 0x10 0x41 it is 1, so
                    // the home arrow is shown.
                    var data = (byte)(packet[index + 1] & 0x0F);

                    // A command that no case matches is ignored, and the pair changes nothing.
                    switch (command)
                    {
                        //
                        //	COUNTDOWN
                        //
                        case 0x07:
                            // In ':' mode this digit is the minutes tens. In any other mode the
                            // minutes tens is forced to '0' and the digit goes to the seconds tens
                            // instead.
                            if (_sport.ClockMode == ':')
                                _sport.ClockMinutesTens = Bcd(data, 0);
                            else
                            {
                                _sport.ClockMinutesTens = '0';
                                _sport.ClockSecondTens = Bcd(data, 0);
                            }
                            break;
                        case 0x08:
                            if (_sport.ClockMode == ':')
                                _sport.ClockMinutesOnes = Bcd(data, 0);
                            else
                            {
                                _sport.ClockMinutesOnes = '0';
                                _sport.ClockSecondOnes = Bcd(data, 0);
                            }
                            break;
                        // The clock digits shift by one place between the modes. In ':' mode, 0x07
                        // to 0x09 are minutes tens, minutes ones and seconds tens. In any other
                        // mode they are seconds tens, seconds ones and tenths.
                        case 0x09:
                            if (_sport.ClockMode == ':')     // Seconds
                            {
                                _sport.ClockSecondTens = Bcd(data, 0);
                                _sport.ClockTenthsSecond = '0';
                            }
                            else                   // Tenth Seconds
                                _sport.ClockTenthsSecond = Bcd(data, 0);
                            break;
                        case 0x0A:
                            // The mode comes from this pair's own digit: '.' when Bcd yields a
                            // space, ':' otherwise. Because the mode is stored here, a 0x07 to
                            // 0x09 pair that came earlier in the same packet was routed by the
                            // previous mode.
                            _sport.ClockMode = Bcd(data, 0) == ' ' ? '.' : ':';
                            // In ':' mode this same digit is the seconds ones. In '.' mode the
                            // seconds ones comes from 0x08 instead.
                            if (_sport.ClockMode == ':')
                                _sport.ClockSecondOnes = Bcd(data, 0);
                            break;
                        //
                        // HOME STATS AND STATUS
                        //
                        case 0x03:
                            // Only the hundreds digits pass the extra '0' argument to Bcd; the
                            // tens and ones calls do not.
                            _sport.HomeScoreHundreds = Bcd(data, 0, '0');
                            break;
                        case 0x02:
                            _sport.HomeScoreTens = Bcd(data, 0);
                            break;
                        case 0x01:
                            _sport.HomeScoreOnes = Bcd(data, 0);
                            break;
                        case 0x7B:
                            _sport.HomeFoulTens = Bcd(data, 0);
                            break;
                        case 0x79:
                            _sport.HomeFoulOnes = Bcd(data, 0);
                            break;
                        case 0x13:
                            _sport.HomeTimeouts = Bcd(data, 0);
                            break;
                        case 0x104:
                            // Any nonzero value shows the home arrow '<', and 0 clears it.
                            _sport.HomePossession = data == 0 ? ' ' : '<';
                            break;
                        case 0x106:
                            // Only a value of exactly 1 shows 'B'. Every other value, from 0 and
                            // from 2 to 15, clears the mark. Double bonus follows the same rule.
                            _sport.HomeBonus = data == 1 ? 'B' : ' ';
                            break;
                        case 0x10C:
                            _sport.HomeDoubleBonus = data == 1 ? 'B' : ' ';
                            break;
                        //
                        // GUEST STATS AND STATUS
                        //
                        case 0x06:
                            _sport.GuestScoreHundreds = Bcd(data, 0, '0');
                            break;
                        case 0x05:
                            _sport.GuestScoreTens = Bcd(data, 0);
                            break;
                        case 0x04:
                            _sport.GuestScoreOnes = Bcd(data, 0);
                            break;
                        case 0x7C:
                            _sport.GuestFoulTens = Bcd(data, 0);
                            break;
                        case 0x7A:
                            _sport.GuestFoulOnes = Bcd(data, 0);
                            break;
                        case 0x14:
                            _sport.GuestTimeouts = Bcd(data, 0);
                            break;
                        case 0x103:
                            // The guest arrow '>' mirrors the home arrow and likewise shows for
                            // any nonzero value.
                            _sport.GuestPossession = data == 0 ? ' ' : '>';
                            break;
                        case 0x105:
                            _sport.GuestBonus = data == 1 ? 'B' : ' ';
                            break;
                        case 0x10B:
                            _sport.GuestDoubleBonus = data == 1 ? 'B' : ' ';
                            break;
                        //
                        //	SHOT CLOCK
                        //
                        case 0xD2:
                            // The shot clock is two seconds digits only, so it has no mode switch
                            // like the game clock.
                            _sport.ShotClockSecondTens = Bcd(data, 0);
                            break;
                        case 0xD1:
                            _sport.ShotClockSecondOnes = Bcd(data, 0);
                            break;
                        //
                        //	PERIOD
                        //
                        case 0x24:
                            _sport.Period = Bcd(data, 0);
                            break;

                        case 0x0F:
                            // The horn shows 'H' only when the value is 1; any other value clears
                            // it.
                            _sport.Horn = data == 1 ? 'H' : ' ';
                            break;
                    }
                }
            }

            // Both branches end here and return the same instance, whether the packet carried
            // names or data.
            return _sport;
        }
    }

}
