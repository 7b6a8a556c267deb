/*
 * Decodes a baseball packet whose fields are scattered rather than grouped by team, reading each
 * one through OESAscii at a fixed offset into SportType. Only EventId and ClockMode change unless
 * the second byte matches the marker. After the half-inning and at-bat fields are set,
 * TopBottomInning2 supplies the two inning digits. Reads reach offset 49, so a matching packet
 * needs 50 bytes; no length in Autodetect's table maps to this decoder.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class Baseball9000Code50Decoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';

            if (packet[1] == 0x74)
            {
                // Balls, strikes and outs are not adjacent: balls come from byte 4, while strikes
                // and outs come from 17 and 18.
                SportType.Balls = OESAscii(packet[4]);
                SportType.Strikes = OESAscii(packet[17]);
                SportType.Outs = OESAscii(packet[18]);
                // Home totals come before guest totals. Runs are at 33 to 34 for home and 35 to 36
                // for guest, hits at 37 to 38 and 39 to 40, and errors at 41 and 42.
                SportType.GuestRunTens = OESAscii(packet[35]);
                SportType.GuestRunOnes = OESAscii(packet[36]);
                SportType.GuestHitsTens = OESAscii(packet[39]);
                SportType.GuestHitsOnes = OESAscii(packet[40]);
                SportType.GuestErrors = OESAscii(packet[42]);
                SportType.HomeRunTens = OESAscii(packet[33]);
                SportType.HomeRunOnes = OESAscii(packet[34]);
                SportType.HomeHitsTens = OESAscii(packet[37]);
                SportType.HomeHitsOnes = OESAscii(packet[38]);
                SportType.HomeErrors = OESAscii(packet[41]);
                // Innings 1 to 5 and 6 to 10 come from separate runs of five bytes: home at 6 to
                // 10, guest at 11 to 15, home at 21 to 25 and guest at 26 to 30.
                SportType.GuestInning1 = OESAscii(packet[11]);
                SportType.GuestInning2 = OESAscii(packet[12]);
                SportType.GuestInning3 = OESAscii(packet[13]);
                SportType.GuestInning4 = OESAscii(packet[14]);
                SportType.GuestInning5 = OESAscii(packet[15]);
                SportType.GuestInning6 = OESAscii(packet[26]);
                SportType.GuestInning7 = OESAscii(packet[27]);
                SportType.GuestInning8 = OESAscii(packet[28]);
                SportType.GuestInning9 = OESAscii(packet[29]);
                SportType.GuestInning10 = OESAscii(packet[30]);
                SportType.HomeInning1 = OESAscii(packet[6]);
                SportType.HomeInning2 = OESAscii(packet[7]);
                SportType.HomeInning3 = OESAscii(packet[8]);
                SportType.HomeInning4 = OESAscii(packet[9]);
                SportType.HomeInning5 = OESAscii(packet[10]);
                SportType.HomeInning6 = OESAscii(packet[21]);
                SportType.HomeInning7 = OESAscii(packet[22]);
                SportType.HomeInning8 = OESAscii(packet[23]);
                SportType.HomeInning9 = OESAscii(packet[24]);
                SportType.HomeInning10 = OESAscii(packet[25]);

                // Only '1' at byte 49 means top. Every other value, a blank included, is treated
                // as bottom.
                if (OESAscii(packet[49]) == '1')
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
                SportType.AtBatTens = OESAscii(packet[2]);
                SportType.AtBatOnes = OESAscii(packet[3]);

                // Called on the same SportType after the half-inning and at-bat fields are
                // assigned. Its first two elements become the inning tens and ones.
                var topInnng2 = TopBottomInning2(SportType);

                SportType.InningTens = topInnng2[0];
                SportType.InningOnes = topInnng2[1];
            }
            // ErrorFlag, PitchSpeed and PitchCount are never written here, so they keep whatever
            // SportType held.
            return SportType;
        }
    }
}
