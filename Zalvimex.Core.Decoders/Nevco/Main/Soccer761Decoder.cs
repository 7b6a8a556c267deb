namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The soccer 761 decoder.
    /// </summary>
    public class Soccer761Decoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="Soccer761Decoder"/> class.
        /// </summary>
        public Soccer761Decoder()
        {
            _sport = new Soccer();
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
            _sport.EventId = EventType.Soccer;

            // The clock is always shown as minutes:seconds with zero tenths; each digit occupies
            // its own byte in nibble 0.
            _sport.ClockMode = ':';
            _sport.ClockMinutesTens = Bcd(packet[17], 0);
            _sport.ClockMinutesOnes = Bcd(packet[19], 0);
            _sport.ClockSecondTens = Bcd(packet[21], 0);
            _sport.ClockSecondOnes = Bcd(packet[23], 0);
            _sport.ClockTenthsSecond = '0';

            // The home score is nibble 0 of bytes 15 and 13, as in the other Nevco decoders; shot
            // digits read nibble 1 of bytes whose nibble 0 carries clock or guest score digits.
            _sport.HomeScoreTens = Bcd(packet[15], 0);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[13], 0);
            _sport.GuestScoreTens = Bcd(packet[33], 0);
            _sport.GuestScoreOnes = BcdZeroBlank(packet[31], 0);

            _sport.HomeShotTens = Bcd(packet[33], 1);
            _sport.HomeShotOnes = BcdZeroBlank(packet[31], 1);
            _sport.GuestShotTens = Bcd(packet[19], 1);
            _sport.GuestShotOnes = BcdZeroBlank(packet[17], 1);

            // The period is a single digit from nibble 0 of byte 7.
            _sport.Period = Bcd(packet[7], 0);
            return _sport;
        }

        #endregion
    }
}
