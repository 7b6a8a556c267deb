/*
 * Decodes one scoreboard packet into a baseball/softball state object, which is created once in
 * the constructor and refilled on each call, so every call returns the same instance. Only packets
 * whose second byte is 129 update the count, inning, runs and flag fields. Any other packet
 * refreshes only the event id and the clock characters, and the rest keeps what the previous
 * packet left.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BaseballSoftball32Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly BaseballSoftball _sport;

        public BaseballSoftball32Decoder()
        {
            _sport = new BaseballSoftball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;
            _sport.InternalClockStatus = ' ';
            _sport.ClockMode = ':';
            if (packet[1] == 129)
            {
                // Byte 8 feeds both the balls count and the inning ones digit. Byte 9 feeds
                // strikes and outs through FairplayABC with selectors 1 and 0.
                _sport.Balls = FairplayABC(packet[8], 0, false);
                _sport.Strikes = FairplayABC(packet[9], 1, false);
                _sport.Outs = FairplayABC(packet[9], 0, false);
                _sport.InningOnes = Bcd(packet[8]);
                _sport.HomeRunTens = Bcd(packet[6], 1);
                _sport.HomeRunOnes = Bcd(packet[6]);
                _sport.GuestRunTens = Bcd(packet[7], 1);
                _sport.GuestRunOnes = Bcd(packet[7]);
                _sport.ErrorFlag = ' ';
                // Bit 32 sets 'H' and bit 16 sets 'E'. Because the 16 test runs second, a byte 10
                // of 48 ends as 'E'.
                if ((packet[10] & 32) != 0)
                {
                    _sport.ErrorFlag = 'H';
                }
                if ((packet[10] & 16) != 0)
                {
                    _sport.ErrorFlag = 'E';
                }
                // This is reset to a space on every packet, but TopOfInning and BottomOfInning are
                // written only when bit 4 or bit 8 is set. With both bits clear they keep the
                // previous packet's dots; with both set, bit 8 runs last and gives 'B'.
                _sport.TopBottomInning = ' ';
                if ((packet[10] & 4) != 0)
                {
                    _sport.TopBottomInning = 'T';
                    _sport.TopOfInning = '.';
                    _sport.BottomOfInning = ' ';
                }
                if ((packet[10] & 8) != 0)
                {
                    _sport.TopBottomInning = 'B';
                    _sport.TopOfInning = ' ';
                    _sport.BottomOfInning = '.';
                }
            }

            return _sport;
        }
    }
}
