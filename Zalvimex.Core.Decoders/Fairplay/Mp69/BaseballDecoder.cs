/*
 * Decodes a short baseball frame into a reused BaseballSoftball object. The inning comes from byte
 * 2, runs from bytes 4 and 3, outs from byte 5, balls and strikes from byte 6, and half-inning
 * flags from bits 4 and 8 of byte 1. Frames under 7 bytes update only the event type.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Mp69
{
    public class BaseballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Contracts.BaseballSoftball _sport;
        public BaseballDecoder()
        {
            _sport = new Contracts.BaseballSoftball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;

            if (packet.Length >= 7)
            {
                _sport.InningOnes = Bcd(packet[2], false);
                _sport.Balls = Bcd(packet[6], true);
                _sport.Strikes = Bcd(packet[6], false);
                _sport.Outs = Bcd(packet[5], false);
                _sport.HomeRunTens = Bcd(packet[4], true);
                _sport.HomeRunOnes = Bcd(packet[4], false);
                _sport.GuestRunTens = Bcd(packet[3], true);
                _sport.GuestRunOnes = Bcd(packet[3], false);
                // The two flags are set independently, so both or neither can show.
                _sport.TopOfInning = ((packet[1] & 4) == 4) ? 'T' : ' ';
                _sport.BottomOfInning = ((packet[1] & 8) == 8) ? 'B' : ' ';
            }

            return _sport;
        }
    }
}
