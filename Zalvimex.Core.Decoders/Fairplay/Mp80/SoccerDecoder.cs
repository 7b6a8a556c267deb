/*
 * Decodes one MP80 soccer packet by updating a single Soccer object that the decoder creates once
 * and returns from every call, so fields keep their values between packets. A 32-byte packet that
 * opens with 0x3F 0xD0 carries the home and guest names as text. Any other packet is read as
 * two-byte pairs, each with a 12-bit command and a 4-bit value, and a switch writes each value to
 * the clock, scores, period, shots, corner kicks or saves. Corner kicks and saves are built as
 * two-character strings, one digit per command, so each update keeps the other digit.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    //////////////////////////////////////////////////////////////////////////////////////
    ///         
    ///     Fairplay MP80 Soccer Packet Decoder
    /// 
    //////////////////////////////////////////////////////////////////////////////////////

    public class SoccerDecoder : DecoderCommon, IDecoder,IDisposable
    {
        readonly Soccer _sport;

        public SoccerDecoder()
        {
        	// This is the only sport instance. Decode changes it in place, so its values carry
        	// over from earlier packets.
        	_sport = new Soccer();
        }

public Sport Decode(byte[] packet)
{
	_sport.EventId = EventType.Soccer;

	// The loop below reads iterations - 1 pairs, which leaves the two trailing checksum bytes out
	// of the command stream.
	var iterations = packet.Length / 2;

    // A names packet must be exactly 32 bytes and start with 0x3F 0xD0. Every other packet goes to
    // the pair loop.
    if (packet.Length == 32 && packet[0] == 0x3f && packet[1] == 0xD0)
    {
        try
        {
            var currCharHex = new System.Text.StringBuilder();
            // The names start at byte 6. The home name ends at 0x00 or a line feed, and the guest
            // name at 0x00 or a carriage return with line feeds skipped.
            var index = (byte) 6;
            while (packet[index] != 0x00 && packet[index] != 0x0a)
            {
                currCharHex.Append((char) packet[index]);
                index++;
            }
            _sport.HomeTeamName = currCharHex.ToString();

            currCharHex.Clear();
            index++;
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
            // An overrun past byte 31 lands here and is only printed. A home name set before the
            // failure stays.
            Debug.Print("FairPlay MP80 - " + ex.Message + ex.StackTrace);
        }
    }
    else
    {

        for (var i = 0; i < iterations - 1; i++)
        {
            var index = i * 2;
            // Example: the bytes 0x11 0xA2 give (0x1100 | 0xA0) >> 4 = 0x11A, the first
            // corner-kick position for home, with value 2.
            var command = ((packet[index] << 8 | (packet[index + 1] & 0xF0))) >> 4;
            var data = (byte) (packet[index + 1] & 0x0F);

            // Any command without a case is ignored.
            switch (command)
            {
                //	
                //	COUNTDOWN
                //
                case 0x07:
                    // In ':' mode this is the minutes tens. Otherwise the minutes tens becomes '0'
                    // and the digit goes to the seconds tens.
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
                    if (_sport.ClockMode == ':')     // Seconds
                    {
                        _sport.ClockSecondTens = Bcd(data, 0);
                        _sport.ClockTenthsSecond = '0';
                    }
                    else                   // Tenth Seconds
                        _sport.ClockTenthsSecond = Bcd(data, 0);
                    break;
                case 0x0A:
                    // A blank digit from Bcd selects '.', anything else selects ':' and stores the
                    // digit as the seconds ones. The mode then governs later 0x07 to 0x09 pairs.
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
                //
                // GUEST STATS AND STATUS
                //
                case 0x05:
                    _sport.GuestScoreTens = Bcd(data, 0);
                    break;
                case 0x04:
                    _sport.GuestScoreOnes = Bcd(data, 0);
                    break;

                    //
                    //	PERIOD
                    //
                case 0x24:
                    _sport.Period = Bcd(data, 0);
                    break;
                    //
                    //	SHOTS
                    //
                case 0x25:
                    // Shots use 0x25 and 0x26 for home and 0x11 and 0x12 for guest, tens first.
                    // The football decoder reads these same codes as to-go and ball-on.
                    _sport.HomeShotTens = Bcd(data, 0);
                    break;
                case 0x26:
                    _sport.HomeShotOnes = Bcd(data, 0);
                    break;
                case 0x11:
                    _sport.GuestShotTens = Bcd(data, 0);
                    break;
                case 0x12:
                    _sport.GuestShotOnes = Bcd(data, 0);
                    break;
                    //
                    //	CORNER KICKS
                    //
                case 0x11a:
                    // When Util.IsNullOrEmptyTrimmed reports the value blank, the first-position
                    // digit is written with a space after it. Otherwise only the first character
                    // is replaced and the second is kept. Example: " 7" followed by Bcd yielding
                    // '1' gives "17".
                    if (Util.IsNullOrEmptyTrimmed(_sport.HomeCornerKicks))
                        _sport.HomeCornerKicks = string.Format("{0} ", Bcd(data, 0));
                    else
                        _sport.HomeCornerKicks = string.Format("{0}{1}", Bcd(data, 0), _sport.HomeCornerKicks[1]);
                    break;
                case 0x132:
                    // This is the second-position counterpart. A blank value becomes a space then
                    // the digit; otherwise the first character is kept. Example: "1 " followed by
                    // Bcd yielding '4' gives "14".
                    if (Util.IsNullOrEmptyTrimmed(_sport.HomeCornerKicks))
                        _sport.HomeCornerKicks = string.Format( " {0}" , Bcd(data, 0));
                    else
                        _sport.HomeCornerKicks = string.Format("{0}{1}",_sport.HomeCornerKicks[0], Bcd(data, 0));
                    break;
                // Guest corner kicks use the same two-position rules, with 0xFF writing the first
                // position and 0x12A the second.
                case 0xff:
                    if (Util.IsNullOrEmptyTrimmed(_sport.GuestCornerKicks))
                        _sport.GuestCornerKicks = string.Format("{0} ", Bcd(data, 0));
                    else
                        _sport.GuestCornerKicks = string.Format("{0}{1}", Bcd(data, 0), _sport.GuestCornerKicks[1]);
                    break;
                case 0x12a:
                    if (Util.IsNullOrEmptyTrimmed(_sport.GuestCornerKicks))
                        _sport.GuestCornerKicks = string.Format(" {0}" , Bcd(data, 0));
                    else
                        _sport.GuestCornerKicks = string.Format("{0}{1}", _sport.GuestCornerKicks[0], Bcd(data, 0));
                    break;
                    //
                    //	SAVES
                    //
                case 0x139:
                    // Home saves follow the corner-kick rules: 0x139 writes the first position and
                    // 0x13A the second.
                    if (Util.IsNullOrEmptyTrimmed(_sport.HomeSaves))
                        _sport.HomeSaves = string.Format("{0} ", Bcd(data, 0));
                    else
                        _sport.HomeSaves = string.Format("{0}{1}", Bcd(data, 0), _sport.HomeSaves[1]);
                    break;
                case 0x13A:
                    if (Util.IsNullOrEmptyTrimmed(_sport.HomeSaves))
                        _sport.HomeSaves = string.Format(" {0}", Bcd(data, 0));
                    else
                        _sport.HomeSaves = string.Format("{0}{1}",_sport.HomeSaves[0], Bcd(data, 0));
                    break;
                case 0x12F:
                    // Guest saves use 0x12F for the first position and 0x131 for the second, with
                    // the same blank handling.
                    if (Util.IsNullOrEmptyTrimmed(_sport.GuestSaves))
                        _sport.GuestSaves = string.Format("{0} " , Bcd(data, 0));
                    else
                        _sport.GuestSaves = string.Format("{0}{1}", Bcd(data, 0), _sport.GuestSaves[1]);
                    break;
                case 0x131:
                    if (Util.IsNullOrEmptyTrimmed(_sport.GuestSaves))
                        _sport.GuestSaves = string.Format(" {0}" , Bcd(data, 0));
                    else
                        _sport.GuestSaves = string.Format("{0}{1}", _sport.GuestSaves[0], Bcd(data, 0));
                    break;

            }
        }
    }
// Names packets and data packets both return this same Soccer instance.
return _sport;
}
	}
}
