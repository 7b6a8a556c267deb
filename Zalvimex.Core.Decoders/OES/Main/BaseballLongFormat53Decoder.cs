/*
 * Decodes a baseball layout in which each group of fields has its own contiguous block. The count
 * and error indicator come first, then team totals and per-inning scores, and finally pitch speed
 * and pitch count. Each value is read through OESAscii at a fixed offset. Nothing beyond EventId
 * and ClockMode is written unless the second byte matches the marker. Reads reach offset 52, so a
 * matching packet must hold at least 53 bytes; no length in Autodetect's table maps here.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BaseballLongFormat53Decoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';
            
            if (packet[1] == 0x74)
            {
                SportType.Balls = OESAscii(packet[10]);
                SportType.Strikes = OESAscii(packet[11]);
                SportType.Outs = OESAscii(packet[12]);

                // The indicator is compared after OESAscii conversion, not as a raw byte. '6'
                // gives H, '9' gives E and '0' blanks the flag; any other character leaves
                // ErrorFlag unchanged.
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

                // Each team takes five bytes, guest at 17 to 21 and then home at 22 to 26. Each
                // block runs run tens, run ones, hit tens, hit ones, errors.
                SportType.GuestRunTens = OESAscii(packet[17]);
                SportType.GuestRunOnes = OESAscii(packet[18]);
                SportType.GuestHitsTens = OESAscii(packet[19]);
                SportType.GuestHitsOnes = OESAscii(packet[20]);
                SportType.GuestErrors = OESAscii(packet[21]);
                SportType.HomeRunTens = OESAscii(packet[22]);
                SportType.HomeRunOnes = OESAscii(packet[23]);
                SportType.HomeHitsTens = OESAscii(packet[24]);
                SportType.HomeHitsOnes = OESAscii(packet[25]);
                SportType.HomeErrors = OESAscii(packet[26]);
                // Guest innings 1 to 10 occupy bytes 27 to 36, and home innings occupy 37 to 46,
                // one character each.
                SportType.GuestInning1 = OESAscii(packet[27]);
                SportType.GuestInning2 = OESAscii(packet[28]);
                SportType.GuestInning3 = OESAscii(packet[29]);
                SportType.GuestInning4 = OESAscii(packet[30]);
                SportType.GuestInning5 = OESAscii(packet[31]);
                SportType.GuestInning6 = OESAscii(packet[32]);
                SportType.GuestInning7 = OESAscii(packet[33]);
                SportType.GuestInning8 = OESAscii(packet[34]);
                SportType.GuestInning9 = OESAscii(packet[35]);
                SportType.GuestInning10 = OESAscii(packet[36]);
                SportType.HomeInning1 = OESAscii(packet[37]);
                SportType.HomeInning2 = OESAscii(packet[38]);
                SportType.HomeInning3 = OESAscii(packet[39]);
                SportType.HomeInning4 = OESAscii(packet[40]);
                SportType.HomeInning5 = OESAscii(packet[41]);
                SportType.HomeInning6 = OESAscii(packet[42]);
                SportType.HomeInning7 = OESAscii(packet[43]);
                SportType.HomeInning8 = OESAscii(packet[44]);
                SportType.HomeInning9 = OESAscii(packet[45]);
                SportType.HomeInning10 = OESAscii(packet[46]);

                // Only '1' at byte 2 marks the top half; any other value selects the bottom half.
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
                // Bytes 3 and 4 hold the inning digits, which are read directly rather than
                // derived.
                SportType.InningTens = OESAscii(packet[3]);
                SportType.InningOnes = OESAscii(packet[4]);
                // Speed at 47 to 49 and count at 50 to 52 are each joined into a three-character
                // string. For example, characters '1', '0' and '2' become "102".
                SportType.PitchSpeed = $"{OESAscii(packet[47])}{OESAscii(packet[48])}{OESAscii(packet[49])}";
                SportType.PitchCount = $"{OESAscii(packet[50])}{OESAscii(packet[51])}{OESAscii(packet[52])}";
            }

            return SportType;
        }
    }
}
