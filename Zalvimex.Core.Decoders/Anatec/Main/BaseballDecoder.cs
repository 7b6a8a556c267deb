/*
 * Reads a baseball packet as ASCII characters at fixed positions: at-bat at 1-2, balls at 3,
 * strikes at 4, outs at 5, inning at 6-7, guest runs at 8-9 and home runs at 10-11. Every call
 * fills and returns the same BaseballSoftball, so any field a call does not write keeps its
 * earlier value.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Anatec.Main
{
    internal class BaseballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// This one instance is reused by every Decode call, so callers always get the same object
        /// back.
        /// </summary>
        private readonly BaseballSoftball _sport;

        public BaseballDecoder()
        {
            this._sport = new BaseballSoftball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;
            _sport.ClockMode = ':';

            // The inning is the two digits at 6 and 7 joined and parsed ('0','3' gives 3), and the
            // outs come from index 5. Both are passed to TopBottomInning.
            var topBottom = TopBottomInning(_sport,
                Util.StringToInt(Ascii(packet[6]).ToString() + Ascii(packet[7]).ToString()),
                Util.StringToInt(Ascii(packet[5]).ToString()));
            // Any result other than T or B leaves the half-inning fields as an earlier call set
            // them.
            if (topBottom == 'T')
            {
                _sport.TopBottomInning = 'T';
                _sport.TopOfInning = '.';
                _sport.BottomOfInning = ' ';
            }

            if (topBottom == 'B')
            {
                _sport.TopBottomInning = 'B';
                _sport.TopOfInning = ' ';
                _sport.BottomOfInning = '.';
            }

            _sport.Balls = Ascii(packet[3]);
            _sport.Strikes = Ascii(packet[4]);
            _sport.Outs = Ascii(packet[5]);

            _sport.GuestRunTens = Ascii(packet[8]);
            _sport.GuestRunOnes = Ascii(packet[9]);

            _sport.HomeRunTens = Ascii(packet[10]);
            _sport.HomeRunOnes = Ascii(packet[11]);

            _sport.AtBatTens = Ascii(packet[1]);
            _sport.AtBatOnes = Ascii(packet[2]);

            //inning 
            _sport.InningTens = Ascii(packet[6]);
            _sport.InningOnes = Ascii(packet[7]);
            return _sport;
        }
    }
}
