/*
 * Decodes the baseball layout that Autodetect selects for 48-byte packets. When the second byte
 * matches the marker, fields are read through OESAscii at fixed offsets. Unlike the other baseball
 * decoders here, it takes the inning digits and half inning from TopBottomInning2 on every call,
 * even when the marker does not match. The highest offset read is 42, so a matching packet needs
 * 43 bytes.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BaseballLongFormat85Decoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';

            if (packet[1] == 0x74)
            {
                // Balls, strikes and outs are split: balls come from byte 12, and strikes and outs
                // from 29 and 30, with the error indicator at 13 between them.
                SportType.Balls = OESAscii(packet[12]);
                SportType.Strikes = OESAscii(packet[29]);
                SportType.Outs = OESAscii(packet[30]);

                // Characters other than '6', '0' and '9' leave ErrorFlag as it was.
                switch (OESAscii(packet[13]))
                {
                    case '6':
                        SportType.ErrorFlag = 'H';
                        break;
                    case '0':
                        SportType.ErrorFlag = ' ';
                        break;
                    case '9':
                        SportType.ErrorFlag = 'E';
                        break;
                }

                SportType.GuestRunTens = OESAscii(packet[33]);
                SportType.GuestRunOnes = OESAscii(packet[34]);
                SportType.GuestHitsTens = OESAscii(packet[35]);
                SportType.GuestHitsOnes = OESAscii(packet[36]);
                SportType.GuestErrors = OESAscii(packet[37]);
                SportType.HomeRunTens = OESAscii(packet[38]);
                SportType.HomeRunOnes = OESAscii(packet[39]);
                SportType.HomeHitsTens = OESAscii(packet[40]);
                SportType.HomeHitsOnes = OESAscii(packet[41]);
                SportType.HomeErrors = OESAscii(packet[42]);
                // Each team's innings are split into four and six. Guest innings 1 to 4 are at
                // bytes 2 to 5 and 5 to 10 at 17 to 22. Home innings 1 to 4 are at 6 to 9 and 5 to
                // 10 at 23 to 28.
                SportType.GuestInning1 = OESAscii(packet[2]);
                SportType.GuestInning2 = OESAscii(packet[3]);
                SportType.GuestInning3 = OESAscii(packet[4]);
                SportType.GuestInning4 = OESAscii(packet[5]);
                SportType.GuestInning5 = OESAscii(packet[17]);
                SportType.GuestInning6 = OESAscii(packet[18]);
                SportType.GuestInning7 = OESAscii(packet[19]);
                SportType.GuestInning8 = OESAscii(packet[20]);
                SportType.GuestInning9 = OESAscii(packet[21]);
                SportType.GuestInning10 = OESAscii(packet[22]);
                SportType.HomeInning1 = OESAscii(packet[6]);
                SportType.HomeInning2 = OESAscii(packet[7]);
                SportType.HomeInning3 = OESAscii(packet[8]);
                SportType.HomeInning4 = OESAscii(packet[9]);
                SportType.HomeInning5 = OESAscii(packet[23]);
                SportType.HomeInning6 = OESAscii(packet[24]);
                SportType.HomeInning7 = OESAscii(packet[25]);
                SportType.HomeInning8 = OESAscii(packet[26]);
                SportType.HomeInning9 = OESAscii(packet[27]);
                SportType.HomeInning10 = OESAscii(packet[28]);
                SportType.AtBatTens = OESAscii(packet[10]);
                SportType.AtBatOnes = OESAscii(packet[11]);

            }
            // This runs outside the marker check, so inning and half inning are refreshed from the
            // current SportType even when the packet's fields were skipped. The result must have
            // at least three elements.
            var inningsAndTop = TopBottomInning2(SportType);
            
            SportType.InningTens = inningsAndTop[0];
            SportType.InningOnes = inningsAndTop[1];
            // The half-inning letter comes from the third element. TopOfInning and BottomOfInning
            // are never set in this decoder.
            SportType.TopBottomInning = inningsAndTop[2];
            return SportType;

        }
    }
}
