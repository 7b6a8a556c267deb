/*
 * Reads a MacFinish line that starts with 'D' into a Basketball instance the decoder keeps. Bytes
 * 1 to 4 feed the clock digits, minutes tens first, and bytes 5 and 6 the shot clock, so in
 * "D120524" the clock comes from "1205" and the shot clock from "24". Other lines leave the state
 * unchanged.
 */
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.MacFinish.Main
{
    internal class BasketballDecoder :  DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketballDecoder() => _sport = new Basketball();

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            if (packet[0] == 68)
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Ascii(packet[1]);
                _sport.ClockMinutesOnes = Ascii(packet[2]);
                _sport.ClockSecondTens = Ascii(packet[3]);
                _sport.ClockSecondOnes = Ascii(packet[4]);
                _sport.ShotClockSecondTens = Ascii(packet[5]);
                _sport.ShotClockSecondOnes = Ascii(packet[6]);
            }
            return _sport;
        }

    }
}
