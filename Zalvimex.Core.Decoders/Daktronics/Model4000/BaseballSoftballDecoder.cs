/*
 * Turns a sixteen-byte scoreboard payload into baseball and softball fields. Each payload index
 * from 0 to 15 goes through Digit4000 into one field of a single BaseballSoftball object that the
 * constructor creates and every Decode call refills and returns.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    internal class BaseballSoftballDecoder : DecoderCommon, IDecoder
    {

        #region Constructors

        public BaseballSoftballDecoder()
        {
            _sport = new BaseballSoftball();
        }

        #endregion

        #region Members

        /// <summary>
        /// Shared across calls, so the object returned by one Decode is overwritten in place by the
        /// next.
        /// </summary>
        private readonly BaseballSoftball _sport;
        /// <summary>
        /// Needs at least 16 bytes, because index 15 is read without a length check.
        /// </summary>
        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;

            //Digits 0-3
            _sport.AtBatTens = Digit4000(packet[0]);
            _sport.AtBatOnes = Digit4000(packet[1]);
            _sport.Balls = Digit4000(packet[2]);
            _sport.Strikes = Digit4000(packet[3]);

            //Digit 4
            _sport.Outs = Digit4000(packet[4]);

            //Digit 5
            _sport.ErrorFlag = Digit4000(packet[5]);

            //Digits 6-10
            _sport.GuestRunTens = Digit4000(packet[6]);
            _sport.GuestRunOnes = Digit4000(packet[7]);
            _sport.GuestHitsTens = Digit4000(packet[8]);
            _sport.GuestHitsOnes = Digit4000(packet[9]);
            _sport.GuestErrors = Digit4000(packet[10]);

            //Digits 11-15
            _sport.HomeRunTens = Digit4000(packet[11]);
            _sport.HomeRunOnes = Digit4000(packet[12]);
            _sport.HomeHitsTens = Digit4000(packet[13]);
            _sport.HomeHitsOnes = Digit4000(packet[14]);
            _sport.HomeErrors = Digit4000(packet[15]);

            return _sport;
        }

        #endregion

    }
}
