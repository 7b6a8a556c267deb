/*
 * Decodes one MP80 football packet by updating a single Football object that the decoder creates
 * once and returns from every call, so fields keep their values across packets. A 32-byte packet
 * that opens with 0x3F 0xD0 carries the home and guest names as text. Any other packet is split
 * into two-byte pairs, each holding a 12-bit command and a 4-bit value. A switch writes each value
 * into the clock, score, timeouts, possession, play clock, quarter, down, ball-on or to-go digits.
 * The clock digits are routed by the mode that command 0x0A leaves stored on the sport.
 */
using Zalvimex.Core.Decoders.Utilities;
using System;
using Zalvimex.Core.Decoders.Contracts;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    //////////////////////////////////////////////////////////////////////////////////////
    ///         
    ///     Fairplay MP80 Football Packet Decoder
    /// 
    //////////////////////////////////////////////////////////////////////////////////////

    public class FootballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        /// <summary>
        /// This is the only sport instance the decoder uses. Decode changes its fields in place and
        /// returns it.
        /// </summary>
        readonly Football _sport;

        public FootballDecoder()
        {
            _sport = new Football();
        }
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            // The loop below reads iterations - 1 pairs, which leaves out the two checksum bytes
            // at the end. Example: a 20-byte packet gives 10 pairs, and pairs 0 to 8 are decoded.
            var iterations = packet.Length / 2;

            // Only a packet of exactly 32 bytes that starts with 0x3F 0xD0 is taken as a names
            // packet.
            if (packet.Length == 32 && packet[0] == 0x3f && packet[1] == 0xD0)
            {
                try
                {
                    var currCharHex = new System.Text.StringBuilder();
                    var index = (byte)6;
                    // The home name runs from offset 6 up to 0x00 or a line feed. If it never
                    // meets either, the read throws and the catch below handles it.
                    while (packet[index] != 0x00 && packet[index] != 0x0a)
                    {
                        currCharHex.Append((char)packet[index]);
                        index++;
                    }
                    _sport.HomeTeamName = currCharHex.ToString();

                    currCharHex.Clear();
                    // Skips the home terminator, so the guest name starts on the next byte.
                    index++;
                    // The guest name stops at 0x00 or a carriage return. Line feeds inside it are
                    // skipped.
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
                    // Errors are printed but not rethrown, so the caller still receives the sport
                    // with whatever names were set before the failure.
                    Debug.Print("FairPlay MP80 - " + ex.Message + ex.StackTrace);
                }
            }
            else
            {

                for (var i = 0; i < iterations - 1; i++)
                {
                    var index = i * 2;
                    // High byte plus the top nibble of the low byte form the command. Example:
                    // 0x02 0x57 gives (0x0200 | 0x50) >> 4 = 0x25, the to-go tens, with value 7.
                    var command = ((packet[index] << 8 | (packet[index + 1] & 0xF0))) >> 4;
                    var data = (byte)(packet[index + 1] & 0x0F);

                    // Commands with no case leave the sport unchanged.
                    switch (command)
                    {
                        //
                        //	COUNTDOWN
                        //
                        case 0x07:
                            // With ':' stored, 0x07 and 0x08 are the minutes digits. Otherwise
                            // both minutes digits are forced to '0', and the two commands carry
                            // the seconds digits.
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
                        case 0x09:
                            // In ':' mode this is the seconds tens and the tenths reset to '0'. In
                            // any other mode it is the tenths.
                            if (_sport.ClockMode == ':')    // Seconds
                            {
                                _sport.ClockSecondTens = Bcd(data, 0);
                                _sport.ClockTenthsSecond = '0';
                            }
                            else                  // Tenth Seconds
                                _sport.ClockTenthsSecond = Bcd(data, 0);
                            break;
                        case 0x0A:
                            // A blank digit (Bcd yields a space) selects '.', and anything else
                            // selects ':'. The new mode only affects 0x07 to 0x09 pairs read after
                            // this one.
                            _sport.ClockMode = Bcd(data, 0) == ' ' ? '.' : ':';
                            if (_sport.ClockMode == ':')
                                _sport.ClockSecondOnes = Bcd(data, 0);
                            break;
                        //
                        // HOME STATS AND STATUS
                        //
                        case 0x02:
                            _sport.HomeScoreTens = Bcd(data, 0);
                            break;
                        case 0x01:
                            _sport.HomeScoreOnes = Bcd(data, 0);
                            break;
                        case 0x13:
                            _sport.HomeTimeouts = Bcd(data, 0);
                            break;
                        // Both possession arrows are read here. 0x103 sets the guest '>' and 0x104
                        // the home '<'; each shows for any nonzero value and is cleared by 0.
                        case 0x103:
                            _sport.GuestPossession = data == 0 ? ' ' : '>';
                            break;
                        case 0x104:
                            _sport.HomePossession = data == 0 ? ' ' : '<';
                            break;
                        //
                        // GUEST STATS AND STATUS
                        //
                        case 0x05:
                            _sport.GuestScoreTens = Bcd(data, 0);
                            break;
                        case 0x04:
                            _sport.GuestScoreOnes = Bcd(data, 0);
                            break;
                        case 0x14:
                            _sport.GuestTimeouts = Bcd(data, 0);
                            break;
                        //
                        //	PLAY CLOCK
                        //
                        case 0xD2:
                            // The play clock uses 0xD2 and 0xD1, the same commands the basketball
                            // decoder reads as the shot clock.
                            _sport.PlayClockTens = Bcd(data, 0);
                            break;
                        case 0xD1:
                            _sport.PlayClockOnes = Bcd(data, 0);
                            break;

                        //
                        //	QUARTER
                        //
                        case 0x24:
                            _sport.Quarter = Bcd(data, 0);
                            break;
                        //
                        //	DOWN
                        //
                        case 0x23:
                            // The down is a single digit taken from the value nibble.
                            _sport.Down = Bcd(data, 0);
                            break;
                        //
                        //	BALL ON
                        //
                        case 0x11:
                            // The ball-on position is two digits: tens from 0x11 and ones from
                            // 0x12.
                            _sport.BallOnTens = Bcd(data, 0);
                            break;
                        case 0x12:
                            _sport.BallOnOnes = Bcd(data, 0);
                            break;
                        //
                        //	TO-GO
                        //
                        case 0x25:
                            // The to-go distance is two digits: tens from 0x25 and ones from 0x26.
                            _sport.ToGoTens = Bcd(data, 0);
                            break;
                        case 0x26:
                            _sport.ToGoOnes = Bcd(data, 0);
                            break;
                    }
                }
            }
            // The same Football instance is returned for names packets and data packets.
            return _sport;
        }
    }

}
