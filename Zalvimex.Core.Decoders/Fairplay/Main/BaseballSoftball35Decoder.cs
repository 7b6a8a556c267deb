/*
 * Decodes one scoreboard packet into a baseball/softball line-score state object that is kept by
 * the decoder and returned on every call. Packets whose second byte is 129 refill the count, runs,
 * at-bat and nine innings per team, two innings per byte: guest from bytes 4 to 8, home from bytes
 * 12 to 16. Other packets refresh only the event id and clock characters.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BaseballSoftball35Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly BaseballSoftball _sport;

        public BaseballSoftball35Decoder()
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
                // Bytes 8 and 16 are shared. With 1 they give balls and strikes; without it they
                // give guest and home inning 9. That leaves no room for a tenth inning.
                _sport.Balls = Bcd(packet[8], 1);
                _sport.Strikes = Bcd(packet[16], 1);
                // Outs come from byte 18 through FairplayOuts rather than Bcd.
                _sport.Outs = FairplayOuts(packet[18]);
                _sport.GuestInning1 = Bcd(packet[4]);
                _sport.GuestInning2 = Bcd(packet[4], 1);
                _sport.GuestInning3 = Bcd(packet[5]);
                _sport.GuestInning4 = Bcd(packet[5], 1);
                _sport.GuestInning5 = Bcd(packet[6]);
                _sport.GuestInning6 = Bcd(packet[6], 1);
                _sport.GuestInning7 = Bcd(packet[7]);
                _sport.GuestInning8 = Bcd(packet[7], 1);
                _sport.GuestInning9 = Bcd(packet[8]);
                _sport.HomeInning1 = Bcd(packet[12]);
                _sport.HomeInning2 = Bcd(packet[12], 1);
                _sport.HomeInning3 = Bcd(packet[13]);
                _sport.HomeInning4 = Bcd(packet[13], 1);
                _sport.HomeInning5 = Bcd(packet[14]);
                _sport.HomeInning6 = Bcd(packet[14], 1);
                _sport.HomeInning7 = Bcd(packet[15]);
                _sport.HomeInning8 = Bcd(packet[15], 1);
                _sport.HomeInning9 = Bcd(packet[16]);
                // No hits, errors, inning number or half-inning fields are written here, so those
                // keep whatever values the state object already held.
                _sport.GuestRunTens = Bcd(packet[9], 1);
                _sport.GuestRunOnes = Bcd(packet[9]);
                _sport.HomeRunTens = Bcd(packet[17], 1);
                _sport.HomeRunOnes = Bcd(packet[17]);
                _sport.AtBatTens = Bcd(packet[20], 1);
                _sport.AtBatOnes = Bcd(packet[20]);
            }

            return _sport;
        }
    }
}
