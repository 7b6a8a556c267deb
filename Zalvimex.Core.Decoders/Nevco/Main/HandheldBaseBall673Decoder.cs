/*
 * Fills one reused BaseballSoftball object from a packet, taking only the inning ones digit and
 * the two run totals, from bytes 27, 13, 15, 31 and 33.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Nevco.Main
{
    public class HandheldBaseBall673Decoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball _sport;

        /// <summary>
        /// Constructor
        /// </summary>
        public HandheldBaseBall673Decoder()
        {
            _sport = new BaseballSoftball();
        }

        /// <summary>
        /// Decodes a packet
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public Sport Decode(byte[] packet)
        {
            // Balls, strikes, inning half, outs and inning tens are not read from the packet and
            // are set to blank on every call, replacing any earlier values on the shared object.
            _sport.EventId = EventType.Baseball;
            _sport.Balls = ' ';
            _sport.Strikes = ' ';
            _sport.TopBottomInning = ' ';
            _sport.TopOfInning = ' ';
            _sport.BottomOfInning = ' ';
            _sport.Outs = ' ';
            _sport.InningTens = ' ';
            _sport.InningOnes = Bcd(packet[27]);

            // Both run totals use plain Bcd for the tens and the ones, with guest runs from bytes
            // 33 and 31 and home runs from 15 and 13.
            _sport.GuestRunTens = Bcd(packet[33]);
            _sport.GuestRunOnes = Bcd(packet[31]);

            _sport.HomeRunTens = Bcd(packet[15]);
            _sport.HomeRunOnes = Bcd(packet[13]);

            return _sport;
        }
    }
}
