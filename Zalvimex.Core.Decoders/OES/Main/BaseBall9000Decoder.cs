/*
 * Decodes one fixed-layout baseball packet into SportType, reading each field at a fixed byte
 * offset through OESAscii. EventId and ClockMode are set on every call, but the count, score,
 * inning and pitch fields are refreshed only when the second byte matches the expected marker.
 * When it does not match, those fields keep whatever SportType already held. The highest offset
 * read is 59, so a matching packet needs at least 60 bytes; Autodetect routes 72-byte packets
 * here.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BaseBall9000Decoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';

            // When the second byte differs, the method falls straight through with only EventId
            // and ClockMode assigned.
            if (packet[1] == 0x74)
            {
                SportType.Balls = OESAscii(packet[25]);
                SportType.Strikes = OESAscii(packet[26]);
                SportType.Outs = OESAscii(packet[27]);

                // The indicator byte is compared raw, not through OESAscii. Any value outside the
                // three cases leaves ErrorFlag as it was.
                switch (packet[28])
                {
                    case 0x47:
                        SportType.ErrorFlag = 'E';
                        break;
                    case 0x49:
                        SportType.ErrorFlag = 'H';
                        break;
                    case 0x3A:
                        SportType.ErrorFlag = ' ';
                        break;
                }

                // Each team takes five bytes in the order run tens, run ones, hit tens, hit ones,
                // errors: guest at 30 to 34, then home at 35 to 39.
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
                // The ten guest inning bytes sit at 40 to 49, followed directly by the ten home
                // inning bytes at 50 to 59.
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

                // Byte 2 gives the half inning. '1' sets top with the dot on TopOfInning, and '2'
                // sets bottom with the dot on BottomOfInning. The third check blanks all three
                // fields for any other value, so exactly one of the three blocks runs.
                if (OESAscii(packet[2]) == '1')
                {
                    SportType.TopBottomInning = 'T';
                    SportType.TopOfInning = '.';
                    SportType.BottomOfInning = ' ';
                }

                if (OESAscii(packet[2]) == '2')
                {
                    SportType.TopBottomInning = 'B';
                    SportType.TopOfInning = ' ';
                    SportType.BottomOfInning = '.';
                }

                if (OESAscii(packet[2]) != '1' && OESAscii(packet[2]) != '2')
                {
                    SportType.TopBottomInning = ' ';
                    SportType.TopOfInning = ' ';
                    SportType.BottomOfInning = ' ';
                }

                SportType.AtBatTens = OESAscii(packet[5]);
                SportType.AtBatOnes = OESAscii(packet[6]);
                // The inning digits are read straight from bytes 3 and 4, not computed through
                // TopBottomInning2.
                SportType.InningTens = OESAscii(packet[3]);
                SportType.InningOnes = OESAscii(packet[4]);
                // The three characters at 22 to 24 are joined into one string, so leading zeros
                // are kept. For example, if OESAscii yields '0', '8' and '7', PitchSpeed becomes
                // "087".
                SportType.PitchSpeed = $"{OESAscii(packet[22])}{OESAscii(packet[23])}{OESAscii(packet[24])}";
                // Three digits just before the pitch speed, as in the pro standard format.
                SportType.PitchCount = $"{OESAscii(packet[19])}{OESAscii(packet[20])}{OESAscii(packet[21])}";
            }
            // SportType is returned whether or not the marker matched.
            return SportType;
        }
    }
}
