/*
 * Holds the sport object shared by the Stramatel decoders, plus the parsers they have in common
 * for the game clock, clock run state and team names. The object is created once in the
 * constructor, and every parser changes it in place, so values carry over from one packet to the
 * next.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Shared
{
    internal class BaseDecoder<T> : DecoderCommon where T : Contracts.Sport, new()
    {
        protected readonly T _sport;

        protected BaseDecoder()
        {
            _sport = new T();
        }

        protected void SetClockStatus(byte[] packet, byte code)
        {
            // Byte 20 is compared with the caller's code: a match means running ('R'), and
            // anything else means stopped ('S').
            if (packet[20] == code)
            {
                _sport.InternalClockStatus = 'R';
            }
            else
            {
                _sport.InternalClockStatus = 'S';
            }
        }

        protected void SetClock(byte[] packet)
        {
            // Two characters joined and trimmed keep a length above 1 only when bytes 6 and 7 both
            // give non-blank characters. In that case the display is minutes:seconds from bytes
            // 4-7. Otherwise it is seconds.tenths from bytes 4-6, with the minutes forced to '0'.
            // Example: characters '1','2','3','4' give 12:34, while '4','5','7',' ' give 45.7.
            if ((Ascii(packet[6]) + "" + Ascii(packet[7])).Trim().Length > 1)
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Ascii(packet[4], true);
                _sport.ClockMinutesOnes = Ascii(packet[5]);
                _sport.ClockSecondTens = Ascii(packet[6]);
                _sport.ClockSecondOnes = Ascii(packet[7]);
                _sport.ClockTenthsSecond = '0';
            }
            else
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Ascii(packet[4], true);
                _sport.ClockSecondOnes = Ascii(packet[5]);
                _sport.ClockTenthsSecond = Ascii(packet[6]);
            }
        }

        protected void SetGuestName(byte[] packet, int offset)
        {
            var team = new byte[8];
            Array.Copy(packet, offset, team, 0, 8);
            // The name is decoded as 8 single-byte characters, and is only set
            // while no non-blank name is already stored.
            _sport.GuestTeamName = _sport.GuestTeamName.IsNullOrEmptyTrimmed() ? System.Text.Encoding.ASCII.GetString(team) : _sport.GuestTeamName;
        }

        protected void SetHomeName(byte[] packet, int offset)
        {
            // Array.Copy throws unless the packet holds 8 bytes from the offset onward.
            var team = new byte[8];
            Array.Copy(packet, offset, team, 0, 8);
            _sport.HomeTeamName = _sport.HomeTeamName.IsNullOrEmptyTrimmed() ? System.Text.Encoding.ASCII.GetString(team) : _sport.HomeTeamName;
        }
    }
}
