/*
 * Fills SportType from one baseball packet by reading fixed byte offsets through OESAscii. There
 * is no marker check, so every call overwrites each listed field. The highest offset is 48, so a
 * packet shorter than 49 bytes throws; Autodetect sends 52-byte packets here.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BaseballISC85XDecoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';
            SportType.Balls = OESAscii(packet[4]);
            SportType.Strikes = OESAscii(packet[5]);
            SportType.Outs = OESAscii(packet[6]);
            // Only the ones digit of hits is read, at 47 for guest and 39 for home, so the hits
            // tens fields keep their earlier values. Bytes 38 and 46 are not read.
            SportType.GuestRunTens = OESAscii(packet[44]);
            SportType.GuestRunOnes = OESAscii(packet[45]);
            SportType.GuestHitsOnes = OESAscii(packet[47]);
            SportType.GuestErrors = OESAscii(packet[48]);
            SportType.HomeRunTens = OESAscii(packet[36]);
            SportType.HomeRunOnes = OESAscii(packet[37]);
            SportType.HomeHitsOnes = OESAscii(packet[39]);
            SportType.HomeErrors = OESAscii(packet[40]);
            // Innings 1 to 7 come from one run of bytes and innings 8 to 10 from another: guest at
            // 25 to 31 and 41 to 43, home at 17 to 23 and 33 to 35.
            SportType.GuestInning1 = OESAscii(packet[25]);
            SportType.GuestInning2 = OESAscii(packet[26]);
            SportType.GuestInning3 = OESAscii(packet[27]);
            SportType.GuestInning4 = OESAscii(packet[28]);
            SportType.GuestInning5 = OESAscii(packet[29]);
            SportType.GuestInning6 = OESAscii(packet[30]);
            SportType.GuestInning7 = OESAscii(packet[31]);
            SportType.GuestInning8 = OESAscii(packet[41]);
            SportType.GuestInning9 = OESAscii(packet[42]);
            SportType.GuestInning10 = OESAscii(packet[43]);
            SportType.HomeInning1 = OESAscii(packet[17]);
            SportType.HomeInning2 = OESAscii(packet[18]);
            SportType.HomeInning3 = OESAscii(packet[19]);
            SportType.HomeInning4 = OESAscii(packet[20]);
            SportType.HomeInning5 = OESAscii(packet[21]);
            SportType.HomeInning6 = OESAscii(packet[22]);
            SportType.HomeInning7 = OESAscii(packet[23]);
            SportType.HomeInning8 = OESAscii(packet[33]);
            SportType.HomeInning9 = OESAscii(packet[34]);
            SportType.HomeInning10 = OESAscii(packet[35]);
            SportType.AtBatTens = OESAscii(packet[2]);
            SportType.AtBatOnes = OESAscii(packet[3]);
            // Inning number, half inning, error flag and pitch fields are never set by this
            // layout.
            return SportType;
        }
    }
}
