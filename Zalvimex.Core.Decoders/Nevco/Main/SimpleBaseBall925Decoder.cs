namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The simple base ball 925 decoder.
    /// </summary>
    public class SimpleBaseBall925Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Every packet overwrites all fields, so no state carries between calls apart from the
        /// shared instance.
        /// </summary>
        private readonly BaseballSoftball _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleBaseBall925Decoder"/> class.
        /// </summary>
        public SimpleBaseBall925Decoder()
        {
            _sport = new BaseballSoftball();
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
            _sport.EventId = EventType.Baseball;

            // Count and out digits use the zero-blank form, so a zero shows as blank rather than
            // 0.
            _sport.Balls = BcdZeroBlank(packet[25], 0);
            _sport.Strikes = BcdZeroBlank(packet[23], 0);
            _sport.Outs = BcdZeroBlank(packet[21], 0);
            // Inning and at-bat digits come from separate bytes, tens and ones each in nibble 0.
            _sport.InningTens = Bcd(packet[19], 0);
            _sport.InningOnes = Bcd(packet[17], 0);
            _sport.GuestRunTens = Bcd(packet[33], 0);
            _sport.GuestRunOnes = BcdZeroBlank(packet[31], 0);
            _sport.HomeRunTens = Bcd(packet[15], 0);
            _sport.HomeRunOnes = BcdZeroBlank(packet[13], 0);
            _sport.AtBatTens = Bcd(packet[29], 0);
            _sport.AtBatOnes = Bcd(packet[27], 0);
            return _sport;
        }

        #endregion
    }
}
