/*
 * Decodes volleyball packets whose byte 34 is 0x4 into one reused Volleyball object; other packets
 * leave it unchanged apart from EventId. The clock switches between a minutes:seconds layout and a
 * seconds.tenths layout depending on whether the minutes are zero.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The volleyball mpc 7 decoder.
    /// </summary>
    public class VolleyballMPC7Decoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="VolleyballMPC7Decoder"/> class.
        /// </summary>
        public VolleyballMPC7Decoder()
        {
            _sport = new Volleyball();
        }

        #region IDecoder Members

        /// <summary>
        /// The decode.
        /// </summary>
        /// <param name="packet">
        /// The packet.
        /// </param>
        /// <returns>
        /// The <see cref="Sport "/>.
        /// </returns>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;

            if (packet[34] == 0x4)
            {
                // Joins the two minute digits into a string and parses it. For example, '0' and
                // '3' give 3 and select minutes mode, while "00" gives 0 and falls to the tenths
                // layout.
                if (Util.StringToInt(new string(Bcd(packet[17], 0), 1) + new string(Bcd(packet[19], 0), 1)) > 0)
                {
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Bcd(packet[17], 0);
                    _sport.ClockMinutesOnes = Bcd(packet[19], 0);
                    _sport.ClockSecondTens = Bcd(packet[21], 0);
                    _sport.ClockSecondOnes = Bcd(packet[23], 0);
                    _sport.ClockTenthsSecond = '0';
                }
                else
                {
                    // Under a minute, seconds stay in bytes 21 and 23, tenths come from byte 32,
                    // and minutes show as 00 in '.' mode.
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = Bcd(packet[21], 0);
                    _sport.ClockSecondOnes = Bcd(packet[23], 0);
                    _sport.ClockTenthsSecond = Bcd(packet[32], 0);
                }
                // Set and Game both read the first digit of byte 5, so they always match.
                _sport.Set = Bcd(packet[5], 0);
                _sport.Game = Bcd(packet[5], 0);
                _sport.HomeScoreTens = Bcd(packet[15], 0);
                _sport.HomeScoreOnes = Bcd(packet[13], 0);
                _sport.HomeGamesWon = Bcd(packet[11], 0);
                _sport.GuestScoreTens = Bcd(packet[33], 0);
                _sport.GuestScoreOnes = Bcd(packet[31], 0);
                _sport.GuestGamesWon = Bcd(packet[9], 0);
                // Timeouts come from bytes 28 and 26, and the serve flags from separate bits 0x4
                // and 0x8 of byte 25.
                _sport.HomeTimeout = Bcd(packet[28], 0);
                _sport.GuestTimeout = Bcd(packet[26], 0);
                _sport.HomeServe = (packet[25] & 0x4) != 0 ? '*' : ' ';
                _sport.GuestServe = (packet[25] & 0x8) != 0 ? '*' : ' ';
            }
            return _sport;
        }

        #endregion
    }
}
