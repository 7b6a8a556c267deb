/*
 * Decodes a baseball packet into one reused BaseballSoftball object. Besides copying digits, it
 * infers top or bottom of the inning from how the outs and the inning change between calls, so the
 * result depends on the order in which packets arrive.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The simple base ball 673 decoder.
    /// </summary>
    public class SimpleBaseBall673Decoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleBaseBall673Decoder"/> class.
        /// </summary>
        public SimpleBaseBall673Decoder()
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

            _sport.Balls = Bit(packet[27], 'B');
            _sport.Strikes = Bit(packet[29], 'S');
            // Runs before Outs is overwritten. If the new outs count is below the stored one while
            // in the top half, for example stored 2 and new 0, the half flips to bottom.
            if ((Util.CharToInt(Bit(packet[25], 'O')) < Util.StringToInt(_sport.Outs.ToString())) && _sport.TopBottomInning == 'T')
            {
                _sport.TopBottomInning = 'B';
                _sport.TopOfInning = ' ';
                _sport.BottomOfInning = '.';
            }
            _sport.Outs = Bit(packet[25], 'O');
            // Checked before InningOnes is overwritten; any change in the inning digit resets the
            // half to top.
            if(_sport.InningOnes != Bcd(packet[11], 0))
            {
                _sport.TopBottomInning = 'T';
                _sport.TopOfInning = '.';
                _sport.BottomOfInning = ' ';
            }
            _sport.InningTens = ' ';
            _sport.InningOnes = Bcd(packet[11], 0);
            // Each run digit comes from its own byte: guest tens 33, ones 31; home tens 15, ones
            // 13.
            _sport.GuestRunTens = Bcd(packet[33], 0);
            _sport.GuestRunOnes = Bcd(packet[31], 0);
            _sport.HomeRunTens = Bcd(packet[15], 0);
            _sport.HomeRunOnes = Bcd(packet[13], 0);
            return _sport;
        }

        #endregion
    }
}
