/*
 * Copies a volleyball packet into one Volleyball object kept across calls: game number, games won,
 * scores, clock and serve flags. Each comes from fixed byte positions, with no packet-type check.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The volleyball decoder.
    /// </summary>
    public class VolleyballDecoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="VolleyballDecoder"/> class.
        /// </summary>
        public VolleyballDecoder()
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

            _sport.ClockMode = ':';
            _sport.Game = Bcd(packet[5], 0);
            _sport.HomeGamesWon = Bcd(packet[11], 0);
            _sport.GuestGamesWon = BcdZeroBlank(packet[9], 0);

            _sport.HomeScoreTens = Bcd(packet[15], 0);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[13], 0);

            // A leading minutes digit of 0 is shown blank. The three-argument Bcd is evaluated
            // once for the test and again for the value.
            _sport.ClockMinutesTens = Bcd(packet[17], 3, 0) == '0' ? ' ' : Bcd(packet[17], 3, 0);
            _sport.ClockMinutesOnes = Bcd(packet[19], 0);
            _sport.ClockSecondTens = Bcd(packet[21], 7, 0);
            _sport.ClockSecondOnes = Bcd(packet[23], 0);

            // The serve flags are separate bits of byte 25, 0x4 for home and 0x8 for guest, so
            // both or neither can show.
            _sport.HomeServe = (packet[25] & 0x4) != 0 ? '*' : ' ';
            _sport.GuestServe = (packet[25] & 0x8) != 0 ? '*' : ' ';

            _sport.GuestScoreTens = Bcd(packet[33], 0);
            _sport.GuestScoreOnes = BcdZeroBlank(packet[31], 0);
            return _sport;
        }

        #endregion
    }
}
