/*
 * Decodes baseball/softball frames for sport code 0x1F into a single reused BaseballSoftball
 * object, updating it only when byte 1 is 0x81. Score, count, inning and at-bat digits come
 * through Bcd from bytes 5 to 9. The error and half-inning flags come from bits of byte 10.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BaseballSoftball31Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Contracts.BaseballSoftball _sport;
        public BaseballSoftball31Decoder()
        {
            _sport = new Contracts.BaseballSoftball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;

            _sport.InternalClockStatus = ' ';
            _sport.ClockMode = ':';

            if (packet[1] == 0x81)
            {
                _sport.Balls = Bcd(packet[8], true);
                _sport.Strikes = Bcd(packet[9], false);
                _sport.Outs = Bcd(packet[9], true);

                _sport.InningOnes = Bcd(packet[8], false);
                _sport.HomeRunTens = Bcd(packet[6], true);
                _sport.HomeRunOnes = Bcd(packet[6], false);
                _sport.GuestRunTens = Bcd(packet[7], true);
                _sport.GuestRunOnes = Bcd(packet[7], false);

                _sport.ErrorFlag = ' ';
                // When bits 32 and 16 are both set, the later test wins and the flag is 'E'.
                if ((packet[10] & 32) != 0) _sport.ErrorFlag = 'H';
                if ((packet[10] & 16) != 0) _sport.ErrorFlag = 'E';

                _sport.TopBottomInning = ' ';
                // Bit 8 is tested after bit 4, so 'B' wins if both are set. With neither set, only
                // TopBottomInning is cleared and the dot markers keep their previous values.
                if ((packet[10] & 4) != 0)
                {
                    //Top of Inning
                    _sport.TopBottomInning = 'T';
                    _sport.TopOfInning = '.';
                    _sport.BottomOfInning = ' ';
                }
                if ((packet[10] & 8) != 0)
                {
                    //Bottom of Inning
                    _sport.TopBottomInning = 'B';
                    _sport.TopOfInning = ' ';
                    _sport.BottomOfInning = '.';
                }

                _sport.AtBatTens = Bcd(packet[5], true);
                _sport.AtBatOnes = Bcd(packet[5], false);
            }

            return _sport;
        }
    }
}
