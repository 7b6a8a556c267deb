/*
 * Decodes Stramatel ice hockey packets of the BE04030 layout by the kind byte at packet[1]. Kinds
 * 119 and 98 set the home and guest names from offset 7. Kind 147 fills the clock, scores, period,
 * timeouts, horn, clock status and penalty clocks. Any other kind returns the shared state
 * unchanged.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    /// <summary>
    /// IceHockey decode the data for IceHockey
    /// </summary>
    /// <seealso cref="Zalvimex.Core.Decoders.Stramatel.Main.HockeyBaseDecoder" />
    /// <seealso cref="Zalvimex.Core.Decoders.Utilities.IDecoder" />
    internal class IceHockeyBE04030Decoder : HockeyBaseDecoder
    {
        #region Methods   

        #region Public methods

        /// <summary>
        /// Decodes the specified packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <returns></returns>
        public override Sport Decode(byte[] packet)
        {
            switch (packet[1])
            {
                case 119:
                    SetHomeName(packet, 7);
                    break;
                case 98:
                    SetGuestName(packet, 7);
                    break;
                // Kind 147 reads up to byte 44, so it needs at least 45 bytes; the name kinds need
                // 15.
                case 147:
                    SetIceHockeyMainProperties(packet);
                    break;

            }

            return _sport;
        }

        #endregion

        #region Methods

        #region Private methods

        private void SetIceHockeyMainProperties(byte[] packet)
        {
            SetClock(packet);
            // Only the tens and ones of each score are read, and bytes 8 and 11 are skipped, so
            // each score keeps two digits here.
            _sport.HomeScoreTens = Ascii(packet[9]);
            _sport.HomeScoreOnes = Ascii(packet[10]);
            _sport.GuestScoreTens = Ascii(packet[12]);
            _sport.GuestScoreOnes = Ascii(packet[13]);
            _sport.Period = Ascii(packet[14]);
            _sport.HomeTimeOut = Ascii(packet[17]);
            _sport.GuestTimeOut  = Ascii(packet[18]);
            SetHorn(packet);
            // Unlike basketball, the code compared with byte 20 for a running clock is 49.
            SetClockStatus(packet, 49);
            SetPenalties(packet);
        }

        private void SetPenalties(byte[] packet)
        {
            // Each penalty clock takes its minutes tens from a separate byte after the group: 29
            // and 30 for home, 43 and 44 for guest. The minutes ones and seconds come from three
            // consecutive bytes: 22 to 24 and 26 to 28 for home, 36 to 38 and 40 to 42 for guest.
            _sport.HomePenaltyPlayer1ClockMinutesTens = Ascii(packet[29]);
            _sport.HomePenaltyPlayer1ClockMinutesOnes = Ascii(packet[22]);
            _sport.HomePenaltyPlayer1ClockSecondTens = Ascii(packet[23]);
            _sport.HomePenaltyPlayer1ClockSecondOnes = Ascii(packet[24]);
            _sport.HomePenaltyPlayer2ClockMinutesTens = Ascii(packet[30]);
            _sport.HomePenaltyPlayer2ClockMinutesOnes = Ascii(packet[26]);
            _sport.HomePenaltyPlayer2ClockSecondTens = Ascii(packet[27]);
            _sport.HomePenaltyPlayer2ClockSecondOnes = Ascii(packet[28]);

            _sport.GuestPenaltyPlayer1ClockMinutesTens = Ascii(packet[43]);
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = Ascii(packet[36]);
            _sport.GuestPenaltyPlayer1ClockSecondTens = Ascii(packet[37]);
            _sport.GuestPenaltyPlayer1ClockSecondOnes = Ascii(packet[38]);
            _sport.GuestPenaltyPlayer2ClockMinutesTens = Ascii(packet[44]);
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = Ascii(packet[40]);
            _sport.GuestPenaltyPlayer2ClockSecondTens = Ascii(packet[41]);
            _sport.GuestPenaltyPlayer2ClockSecondOnes = Ascii(packet[42]);
        }

        #endregion

        #endregion

        #endregion
    }
}
