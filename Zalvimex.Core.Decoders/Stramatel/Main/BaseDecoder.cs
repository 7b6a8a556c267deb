/*
 * Shared state and field setters for the Stramatel decoders. The constructor creates one sport
 * object of type T, and every derived decoder writes into it, so values persist across packets.
 * The helpers read fixed byte offsets: clock digits at 4 to 7, clock status at 20, and 8-byte team
 * names at an offset the caller chooses.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    /// <summary>
    /// The base decoder
    /// </summary>
    /// <typeparam name="T"></typeparam>
    internal class BaseDecoder<T> : DecoderCommon where T : Sport, new()
    {
        #region Fields

        protected readonly T _sport; 

        #endregion

        #region Constructors

        protected BaseDecoder()
        {
            _sport = new T();
        }

        #endregion

        #region Methods

        #region Protected methods

        protected void SetClockStatus(byte[] packet,byte code)
        {
            // Status is 'R' only when byte 20 equals the caller's code; basketball passes 48 and
            // ice hockey passes 49.
            _sport.InternalClockStatus = packet[20] == code ? 'R' : 'S';
        }

        protected void SetClock(byte[] packet)
        {
            // After trimming, a length of 2 means bytes 6 and 7 both hold non-blank characters,
            // which selects mm:ss from bytes 4 to 7. Otherwise bytes 4 to 6 are read as seconds
            // and tenths, with zero minutes.
            var str = $"{Ascii(packet[6])}{Ascii(packet[7])}".Trim();

            if (str.Length > 1)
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
            // Names are 8 single-byte characters; the packet must hold offset plus 8 bytes or the
            // copy throws.
            var nameBytes= new byte[8];
            System.Array.Copy(packet, offset, nameBytes, 0, 8);
            _sport.GuestTeamName = _sport.GuestTeamName.IsNullOrEmptyTrimmed() ? System.Text.Encoding.ASCII.GetString(nameBytes) : _sport.GuestTeamName;
        }

        protected void SetHomeName(byte[] packet, int offset)
        {
            var nameBytes = new byte[8];
            System.Array.Copy(packet, offset, nameBytes, 0, 8);
            // A name that is already set and not empty is kept, so only the first non-blank name
            // packet for each side takes effect.
            _sport.HomeTeamName = _sport.HomeTeamName.IsNullOrEmptyTrimmed() ? System.Text.Encoding.ASCII.GetString(nameBytes): _sport.HomeTeamName;
        }
        #endregion

        #endregion
    }
}
