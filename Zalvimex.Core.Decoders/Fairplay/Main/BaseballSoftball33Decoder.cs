/*
 * Decodes one scoreboard packet into a baseball/softball state object that lives as long as the
 * decoder and is returned on every call. Only packets whose second byte is 129 refill the count,
 * errors, hits, at-bat, inning and runs. Other packets change only the event id and clock
 * characters. Byte 10 is a flag byte that holds the tens digits and the half-inning bits.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BaseballSoftball33Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly BaseballSoftball _sport;

        public BaseballSoftball33Decoder()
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
                // Bytes 5, 8 and 9 each feed two fields. The Bcd call with 1 gives guest errors,
                // home errors or inning ones, and the call without it gives guest hits ones, home
                // hits ones or outs.
                _sport.Balls = Bcd(packet[6], 1);
                _sport.Strikes = Bcd(packet[6]);
                _sport.Outs = Bcd(packet[9]);
                _sport.GuestErrors = Bcd(packet[5], 1);
                _sport.HomeErrors = Bcd(packet[8], 1);
                _sport.AtBatTens = Bcd(packet[12], 1);
                _sport.AtBatOnes = Bcd(packet[12]);
                // A tens digit of '1' comes from any set bit in its mask: 48 for inning, 12 for
                // guest hits, 3 for home hits. For example, byte 10 = 0x04 gives 0x04 & 12 = 4, so
                // guest hits tens becomes '1' while the other two stay blank.
                _sport.InningTens = (packet[10] & 48) != 0 ? '1' : ' ';
                _sport.InningOnes = Bcd(packet[9], 1);
                _sport.HomeRunTens = Bcd(packet[7], 1);
                _sport.HomeRunOnes = Bcd(packet[7]);
                _sport.GuestRunTens = Bcd(packet[4], 1);
                _sport.GuestRunOnes = Bcd(packet[4]);
                _sport.GuestHitsTens = (packet[10] & 12) != 0 ? '1' : ' ';
                _sport.GuestHitsOnes = Bcd(packet[5]);
                _sport.HomeHitsTens = (packet[10] & 3) != 0 ? '1' : ' ';
                _sport.HomeHitsOnes = Bcd(packet[8]);
                // TopBottomInning is not reset here, so with bits 64 and 128 clear, all three
                // half-inning fields keep their earlier values. With both set, the 128 test runs
                // last and gives 'B'.
                if ((packet[10] & 64) != 0)
                {
                    _sport.TopBottomInning = 'T';
                    _sport.TopOfInning = '.';
                    _sport.BottomOfInning = ' ';
                }
                if ((packet[10] & 128) != 0)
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
