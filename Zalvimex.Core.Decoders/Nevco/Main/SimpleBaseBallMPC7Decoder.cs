/*
 * Decodes two kinds of baseball packet, told apart by byte 34, into one BaseballSoftball object
 * kept across calls. A 0x70 packet carries the count, inning, runs, hits, errors, batter and
 * innings 1 to 6 of the line score. A 0x78 packet carries innings 7 to 10. Each kind writes only
 * its own fields, so the full board is built up from both. Any other byte-34 value changes nothing
 * but EventId.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The simple base ball mpc 7 decoder.
    /// </summary>
    public class SimpleBaseBallMPC7Decoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleBaseBallMPC7Decoder"/> class.
        /// </summary>
        public SimpleBaseBallMPC7Decoder()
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

            switch (packet[34])
            {
                case 0x70:
                    _sport.Balls = BcdZeroBlank(packet[31], 1);
                    _sport.Strikes = BcdZeroBlank(packet[29], 1);
                    _sport.Outs = BcdZeroBlank(packet[33], 1);

                    // Bit 0x80 of byte 14 gives an inning tens digit of 1 or blank. With the bit
                    // set and byte 10's second digit 2, the inning reads 12.
                    _sport.InningTens = (packet[14] & 0x80) != 0 ? '1' : ' ';
                    _sport.InningOnes = Bcd(packet[10], 1);

                    _sport.GuestRunTens = Bcd(packet[6], 0);
                    _sport.GuestRunOnes = BcdZeroBlank(packet[6], 1);
                    _sport.HomeRunTens = Bcd(packet[8], 0);
                    _sport.HomeRunOnes = BcdZeroBlank(packet[8], 1);
                    _sport.GuestHitsTens = Bcd(packet[21], 0);
                    _sport.GuestHitsOnes = Bcd(packet[21], 1);
                    _sport.HomeHitsTens = Bcd(packet[23], 0);
                    _sport.HomeHitsOnes = Bcd(packet[23], 1);

                    // Byte 18 must be exactly 0x1F for top or 0xF1 for bottom; any other value
                    // blanks both markers.
                    if (packet[18] == 0x1F)
                    {
                        _sport.TopBottomInning = 'T';
                        _sport.TopOfInning = '.';
                        _sport.BottomOfInning = ' ';
                    }
                    else if (packet[18] == 0xF1)
                    {
                        _sport.TopBottomInning = 'B';
                        _sport.TopOfInning = ' ';
                        _sport.BottomOfInning = '.';
                    }
                    else
                    {
                        _sport.TopBottomInning = ' ';
                        _sport.TopOfInning = ' ';
                        _sport.BottomOfInning = ' ';
                    }

                    // Line-score digits share bytes. Byte 10 holds guest inning 5 beside the
                    // inning ones digit, and bytes 17 and 19 pair inning 1 with errors.
                    _sport.AtBatTens = Bcd(packet[4], 0);
                    _sport.AtBatOnes = Bcd(packet[4], 1);
                    _sport.HomeInning5 = Bcd(packet[5], 0);
                    _sport.GuestInning6 = Bcd(packet[5], 1);
                    _sport.HomeInning6 = Bcd(packet[7], 1);
                    _sport.GuestInning4 = Bcd(packet[9], 1);
                    _sport.HomeInning4 = Bcd(packet[9], 0);
                    _sport.GuestInning5 = Bcd(packet[10], 0);
                    _sport.GuestInning2 = Bcd(packet[13], 0);
                    _sport.GuestInning3 = Bcd(packet[13], 1);
                    _sport.HomeInning2 = Bcd(packet[15], 0);
                    _sport.HomeInning3 = Bcd(packet[15], 1);
                    _sport.GuestInning1 = Bcd(packet[17], 0);
                    _sport.GuestErrors = Bcd(packet[17], 1);
                    _sport.HomeInning1 = Bcd(packet[19], 0);
                    _sport.HomeErrors = Bcd(packet[19], 1);

                    break;
                // Only innings 7 to 10 are written here; runs, count and the rest keep what the
                // last 0x70 packet set.
                case 0x78:
                    _sport.GuestInning9 = Bcd(packet[17], 0);
                    _sport.GuestInning10 = Bcd(packet[17], 1);
                    _sport.HomeInning9 = Bcd(packet[19], 0);
                    _sport.HomeInning10 = Bcd(packet[19], 1);
                    _sport.GuestInning7 = Bcd(packet[21], 0);
                    _sport.GuestInning8 = Bcd(packet[21], 1);
                    _sport.HomeInning7 = Bcd(packet[23], 0);
                    _sport.HomeInning8 = Bcd(packet[23], 1);

                    break;
            }
            return _sport;
        }

        #endregion
    }
}
