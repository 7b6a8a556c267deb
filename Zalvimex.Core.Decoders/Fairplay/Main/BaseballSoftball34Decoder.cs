/*
 * Decodes one scoreboard packet into a baseball/softball line-score state object that is reused
 * and returned on every call. Packets whose second byte is 129 refill the count, totals and
 * per-inning digits for ten innings per team: guest from bytes 12 to 16, home from bytes 20 to 24.
 * The inning number and the half are not read from the packet directly. They come from
 * TopBottomInning, which is called with the state after it has been refilled. Other packets
 * refresh only the event id and clock characters.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BaseballSoftball34Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly BaseballSoftball _sport;

        public BaseballSoftball34Decoder()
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
                // Byte 8 carries both strikes and outs, while balls come from byte 9 alone.
                _sport.Balls = Bcd(packet[9], 1);
                _sport.Strikes = Bcd(packet[8]);
                _sport.Outs = Bcd(packet[8], 1);
                // Each byte holds two consecutive innings. The Bcd call without 1 gives the odd
                // inning and the call with 1 gives the even one, so byte 12 gives guest innings 1
                // and 2.
                _sport.GuestInning1 = Bcd(packet[12]);
                _sport.GuestInning2 = Bcd(packet[12], 1);
                _sport.GuestInning3 = Bcd(packet[13]);
                _sport.GuestInning4 = Bcd(packet[13], 1);
                _sport.GuestInning5 = Bcd(packet[14]);
                _sport.GuestInning6 = Bcd(packet[14], 1);
                _sport.GuestInning7 = Bcd(packet[15]);
                _sport.GuestInning8 = Bcd(packet[15], 1);
                _sport.GuestInning9 = Bcd(packet[16]);
                _sport.GuestInning10 = Bcd(packet[16], 1);
                _sport.HomeInning1 = Bcd(packet[20]);
                _sport.HomeInning2 = Bcd(packet[20], 1);
                _sport.HomeInning3 = Bcd(packet[21]);
                _sport.HomeInning4 = Bcd(packet[21], 1);
                _sport.HomeInning5 = Bcd(packet[22]);
                _sport.HomeInning6 = Bcd(packet[22], 1);
                _sport.HomeInning7 = Bcd(packet[23]);
                _sport.HomeInning8 = Bcd(packet[23], 1);
                _sport.HomeInning9 = Bcd(packet[24]);
                _sport.HomeInning10 = Bcd(packet[24], 1);
                _sport.GuestRunTens = Bcd(packet[17], 1);
                _sport.GuestRunOnes = Bcd(packet[17]);
                _sport.GuestHitsTens = Bcd(packet[5], 1);
                _sport.GuestHitsOnes = Bcd(packet[5]);
                // Byte 6 is shared: without 1 it gives guest errors, and with 1 it gives home
                // errors, set further down.
                _sport.GuestErrors = Bcd(packet[6]);
                _sport.HomeRunTens = Bcd(packet[25], 1);
                _sport.HomeRunOnes = Bcd(packet[25]);
                _sport.HomeHitsTens = Bcd(packet[7], 1);
                _sport.HomeHitsOnes = Bcd(packet[7]);
                _sport.HomeErrors = Bcd(packet[6], 1);
                _sport.AtBatTens = Bcd(packet[4], 1);
                _sport.AtBatOnes = Bcd(packet[4]);
                // This call must come after every field above is written, because it is passed the
                // state being built. Its result is indexed at 0, 1 and 2, so it must hold at least
                // three characters.
                var topBottom = TopBottomInning(_sport);
                // A third character other than 'T' or 'B' leaves the three half-inning fields from
                // the previous packet, while the inning digits below are still overwritten.
                if (topBottom[2] == 'T')
                {
                    _sport.TopBottomInning = 'T';
                    _sport.TopOfInning = '.';
                    _sport.BottomOfInning = ' ';
                }
                if (topBottom[2] == 'B')
                {
                    _sport.TopBottomInning = 'B';
                    _sport.TopOfInning = ' ';
                    _sport.BottomOfInning = '.';
                }
                _sport.InningTens = topBottom[0];
                _sport.InningOnes = topBottom[1];
            }

            return _sport;
        }
    }
}
