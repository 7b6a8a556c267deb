/*
 * Decodes a standard long-format baseball packet into SportType, using the same fields and the
 * same 't' gate on byte 1 as the pro long-format decoder but with a tighter layout. Counts start
 * at byte 25 and scores at 30, innings are packed contiguously, and the pitch count has only two
 * digits. Any packet whose byte 1 is not 't' only gets the event type and clock mode before
 * SportType is returned.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BaseballProStandardLongFormatDecoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';
            // The highest offset read after this check is 59, so a 't' packet needs at least 60
            // bytes.
            if (packet[1] == 't')
            {
                SportType.Balls = OESAscii(packet[25]);
                SportType.Strikes = OESAscii(packet[26]);
                SportType.Outs = OESAscii(packet[27]);
                SportType.ErrorFlag = OESAscii(packet[28]);
                // Byte 29, between ErrorFlag and GuestRunTens, is skipped.
                SportType.GuestRunTens = OESAscii(packet[30]);
                SportType.GuestRunOnes = OESAscii(packet[31]);
                SportType.GuestHitsTens = OESAscii(packet[32]);
                SportType.GuestHitsOnes = OESAscii(packet[33]);
                SportType.GuestErrors = OESAscii(packet[34]);
                SportType.HomeRunTens = OESAscii(packet[35]);
                SportType.HomeRunOnes = OESAscii(packet[36]);
                SportType.HomeHitsTens = OESAscii(packet[37]);
                SportType.HomeHitsOnes = OESAscii(packet[38]);
                SportType.HomeErrors = OESAscii(packet[39]);
                // Innings are contiguous: guest innings 1 to 10 are bytes 40 to 49 and home
                // innings are bytes 50 to 59. That puts guest inning n at 39 + n and home inning n
                // at 49 + n; e.g. home inning 3 is byte 52.
                SportType.GuestInning1 = OESAscii(packet[40]);
                SportType.GuestInning2 = OESAscii(packet[41]);
                SportType.GuestInning3 = OESAscii(packet[42]);
                SportType.GuestInning4 = OESAscii(packet[43]);
                SportType.GuestInning5 = OESAscii(packet[44]);
                SportType.GuestInning6 = OESAscii(packet[45]);
                SportType.GuestInning7 = OESAscii(packet[46]);
                SportType.GuestInning8 = OESAscii(packet[47]);
                SportType.GuestInning9 = OESAscii(packet[48]);
                SportType.GuestInning10 = OESAscii(packet[49]);
                SportType.HomeInning1 = OESAscii(packet[50]);
                SportType.HomeInning2 = OESAscii(packet[51]);
                SportType.HomeInning3 = OESAscii(packet[52]);
                SportType.HomeInning4 = OESAscii(packet[53]);
                SportType.HomeInning5 = OESAscii(packet[54]);
                SportType.HomeInning6 = OESAscii(packet[55]);
                SportType.HomeInning7 = OESAscii(packet[56]);
                SportType.HomeInning8 = OESAscii(packet[57]);
                SportType.HomeInning9 = OESAscii(packet[58]);
                SportType.HomeInning10 = OESAscii(packet[59]);
                // In this format '1' in byte 2 signals the top half, not 'G'; any other value
                // yields bottom.
                if (OESAscii(packet[2]) == '1')
                {
                    SportType.TopBottomInning = 'T';
                    SportType.TopOfInning = '.';
                    SportType.BottomOfInning = ' ';
                }
                else
                {
                    SportType.TopBottomInning = 'B';
                    SportType.TopOfInning = ' ';
                    SportType.BottomOfInning = '.';
                }
                SportType.AtBatTens = OESAscii(packet[5]);
                SportType.AtBatOnes = OESAscii(packet[6]);
                SportType.InningTens = OESAscii(packet[3]);
                SportType.InningOnes = OESAscii(packet[4]);
                // Bytes 20 to 24 run in order: two pitch-count digits followed by three
                // pitch-speed digits.
                SportType.PitchSpeed = $"{OESAscii(packet[22])}{OESAscii(packet[23])}{OESAscii(packet[24])}";
                // The leading space pads the two-digit count to three characters, the same width
                // the pro long-format decoder builds.
                SportType.PitchCount = $"{' '}{OESAscii(packet[20])}{OESAscii(packet[21])}";
            }
            return SportType;
        }
    }
}
