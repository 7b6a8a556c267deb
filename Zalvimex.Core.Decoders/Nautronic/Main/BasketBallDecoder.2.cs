/*
 * Turns Nautronic basketball packets into updates on one Basketball object that lives as long as
 * the decoder. The first two bytes, read big-endian, pick the message kind. The matching case
 * writes only its own fields (names, clock, scores, period and shot clock, possession, timeouts or
 * fouls) and leaves the rest as earlier packets set them, so the returned object is a running
 * scoreboard state. Digits come through NautronicDigit and NautronicTimeout from DecoderCommon,
 * and a field is written only when that helper reports success. Unknown kinds, and packets of two
 * bytes or fewer, return the state unchanged.
 */
using System;
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.Nautronic.Main
{
    public class BasketBallDecoder :DecoderCommon, IDecoder
    {

        /// <summary>
        /// basket's decoder object
        /// </summary>
        private readonly Basketball _sport;
        public BasketBallDecoder()
        {
            _sport = new Basketball();
        }

        /// <summary>
        /// Returns the same Basketball instance on every call, not a fresh snapshot, so callers see
        /// the result of all packets so far.
        /// </summary>
        public Sport Decode(byte[] packet)
        {
            try
            {
                
                _sport.EventId = EventType.Basketball;
                // At least three bytes are needed before the switch, because the name case reads
                // packet[2]; a shorter packet still gets the event id set just above.
                if (packet.Length <= 2) return _sport;
                // Example: bytes 0x40, 0x0C give 0x40*256 + 0x0C = 0x400C, which selects the game
                // clock case.
                var value = (ushort) (packet[0]*256 + packet[1]);
                // Scratch output shared by every NautronicDigit call below; each field reads it
                // right after its own successful call.
                char digit = ' ' ;
                switch (value)
                {
                    case 0xC0D3:
                        switch (packet[2])
                        {
                            case 0x00:
                                // The home name takes 10 bytes from offset 8, hence the minimum
                                // length of 18.
                                if (packet.Length >= 18)
                                {
                                    var sb = new StringBuilder();
                                    for (int i = 0; i < 10; i++)
                                    {
                                      sb.Append(Ascii(packet[i+8]));
                                    }
                                    var s = sb.ToString();
                                    // TrimStart with an empty char array removes leading white
                                    // space, so padding before the name is dropped while trailing
                                    // spaces stay.
                                    s = s.TrimStart(new char[]{});
                                    _sport.HomeTeamName = s;
                                    
                                }
                                break;
                            case 0x80:
                                // Guest name reads 20 bytes starting at 8, so 28 bytes are
                                // required.
                                if (packet.Length < 28) break;
                                var sb2 = new StringBuilder();
                                for (int i = 0; i < 20; i++)
                                {
                                    sb2.Append(Ascii(packet[i+8]));
                                }
                                var s2 = sb2.ToString();
                                s2 = s2.TrimStart(new char[]{});
                                _sport.GuestTeamName = s2;
                                break;
                        }
                        break;
                    case 0x400C:
                        // The digit at (0, 3) decides the format: when it is not blank, the four
                        // digits are minutes and seconds shown as mm:ss; when it is blank, the
                        // packet carries seconds and tenths, shown with '.' and zero minutes.
                        if (NautronicDigit(packet, 0, 3, ref digit))
                        {
                            if (digit != ' ')
                            {
                                if (NautronicDigit(packet, 0, 0, ref digit))
                                    _sport.ClockMinutesTens = digit;
                                if (NautronicDigit(packet, 0, 1, ref digit))
                                    _sport.ClockMinutesOnes = digit;
                                if (NautronicDigit(packet, 0, 2, ref digit))
                                    _sport.ClockSecondTens = digit;
                                if (NautronicDigit(packet, 0, 3, ref digit))
                                    _sport.ClockSecondOnes = digit;
                                _sport.ClockMode = ':';
                                _sport.ClockTenthsSecond = '0';
                            }
                            else
                            {
                                _sport.ClockMinutesTens = '0';
                                _sport.ClockMinutesOnes = '0';
                                if (NautronicDigit(packet, 0, 0, ref digit))
                                    _sport.ClockSecondTens = digit;
                                if (NautronicDigit(packet, 0, 1, ref digit))
                                    _sport.ClockSecondOnes = digit;
                                if (NautronicDigit(packet, 0, 2, ref digit))
                                    _sport.ClockTenthsSecond = digit;
                                _sport.ClockMode = '.';
                            }
                            // Status is 'R' only when the digit at (1, 2) is '6', and any other
                            // digit gives 'S'; a failed read leaves the previous status.
                            if (NautronicDigit(packet, 1, 2, ref digit))
                            {
                                _sport.InternalClockStatus = digit == '6' ? 'R' : 'S';
                            }
                        }

                        break;
                    case 0x4000:
                        // Only a hundreds flag is kept: any digit other than '0' shows as '1', and
                        // '0' blanks the hundreds place.
                        if (NautronicDigit(packet, 1, 1, ref digit))
                            _sport.HomeScoreHundreds = digit != '0' ? '1' : ' ';
                        if (NautronicDigit(packet, 0, 0, ref digit))
                            _sport.HomeScoreTens = digit;
                        if (NautronicDigit(packet, 0, 1, ref digit))
                            _sport.HomeScoreOnes = digit;
                        break;
                    case 0x407C:
                        if (NautronicDigit(packet, 1, 5, ref digit))
                            _sport.GuestScoreHundreds = digit != '0' ? '1' : ' ';
                        if (NautronicDigit(packet, 0, 4, ref digit))
                            _sport.GuestScoreTens = digit;
                        if (NautronicDigit(packet, 0, 5, ref digit))
                            _sport.GuestScoreOnes = digit;
                        break;
                    case 0x4006:
                        if (NautronicDigit(packet, 0, 1, ref digit))
                            _sport.Period = digit;
                        if (NautronicDigit(packet, 0, 2, ref digit))
                            _sport.ShotClockSecondTens = digit;
                        if (NautronicDigit(packet, 0, 3, ref digit))
                            _sport.ShotClockSecondOnes = digit;
                        break;
                    case 0x8005:
                        if (NautronicDigit(packet, 1, 0, ref digit))
                        {
                            // Possession digit '1' points to home and '0' to guest; any other
                            // digit clears both arrows.
                            _sport.HomePossession = digit == '1' ? '<' : ' ';
                            _sport.GuestPossession = digit == '0' ? '>' : ' ';
                        }

                        break;
                    case 0x8080:
                        // Three-byte timeout packets are ignored; four or more bytes are needed
                        // before packet[2] is converted.
                        if (packet.Length >= 4)
                        {
                            _sport.GuestTimeouts = NautronicTimeout(packet[2]);
                        }

                        break;
                    case 0x8000:
                        if (packet.Length >= 4)
                        {
                            _sport.HomeTimeouts = NautronicTimeout(packet[2]);
                        }

                        break;
                    // Home and guest fouls use the same digit positions, 5 and 6, and differ only
                    // in the last byte of the kind (0x0500 versus 0x0501).
                    case 0x0500:
                        if (NautronicDigit(packet, 0, 5, ref digit))
                            _sport.HomeFoulTens = digit;
                        if (NautronicDigit(packet, 0, 6, ref digit))
                            _sport.HomeFoulOnes = digit;
                        break;
                    case 0x0501:
                        if (NautronicDigit(packet, 0, 5, ref digit))
                            _sport.GuestFoulTens = digit;
                        if (NautronicDigit(packet, 0, 6, ref digit))
                            _sport.GuestFoulOnes = digit;
                        break;
                }

                return _sport;
            }
            catch (Exception e)
            {
                // Fields written before the failure stay in the shared state, and the caller still
                // receives the original exception.
                Debug.Print("PacketDecoders.nautronic_protocol: " + e.Message);
                throw;
            }
        }
    }
}
