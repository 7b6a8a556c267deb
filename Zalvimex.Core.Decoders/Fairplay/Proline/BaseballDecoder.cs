/*
 * Turns one Proline baseball packet into the SportType object inherited from DecoderBase and
 * returns it. The byte at index 1 picks the layout. 0x41 fills the inning, count, outs, at-bat,
 * error and pitch-count fields. 0x54 fills one team's runs, hits, errors and ten inning scores,
 * with the team chosen by the byte at index 2. Most fields come through Ascii from a fixed byte
 * offset.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
    public class BaseballDecoder : DecoderBase<BaseballSoftball>, IDecoder
    {
        public BaseballDecoder()
        {
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            // Any other value at index 1 skips both branches, so only EventId is set. The 0x41
            // layout reads up to index 14 and the 0x54 layout up to index 37, so shorter packets
            // throw IndexOutOfRangeException.
            switch (packet[1])
            {
                case 0x41:
                    SportType.InningTens = Ascii(packet[2]);
                    SportType.InningOnes = Ascii(packet[3]);
                    SportType.Balls = Ascii(packet[4]);
                    SportType.Strikes = Ascii(packet[5]);
                    SportType.Outs = Ascii(packet[6]);
                    // Only a byte whose Ascii value is 'H' yields 'B'; every other value, a blank
                    // included, yields 'T'.
                    SportType.TopBottomInning = Ascii(packet[7]) == 'H' ? 'B' : 'T'; 
                    SportType.AtBatTens = Ascii(packet[8]);
                    SportType.AtBatOnes = Ascii(packet[9]);
                    SportType.ErrorFlag = Ascii(packet[10]);
                    // Index 11 is not read. The three characters at 12, 13 and 14 are joined in
                    // order, so '0', '8', '7' give "087".
                    SportType.PitchCount = $"{Ascii(packet[12])}{Ascii(packet[13])}{Ascii(packet[14])}";
                    break;
                case 0x54:
                    // 0x48 fills the Home fields and 0x56 the Guest fields from the same offsets;
                    // any other value leaves both teams unchanged.
                    switch (packet[2])
                    {
                        case 0x48:
                            SportType.HomeRunTens = Ascii(packet[13]);
                            SportType.HomeRunOnes = Ascii(packet[14]);
                            SportType.HomeHitsTens = Ascii(packet[15]);
                            SportType.HomeHitsOnes = Ascii(packet[16]);
                            SportType.HomeErrors = Ascii(packet[17]);

                            // Inning scores sit on every second byte, the odd indices 19 through
                            // 37, one character per inning; index 18 and the even bytes between
                            // them are not read.
                            SportType.HomeInning1 = Ascii(packet[19]);
                            SportType.HomeInning2 = Ascii(packet[21]);
                            SportType.HomeInning3 = Ascii(packet[23]);
                            SportType.HomeInning4 = Ascii(packet[25]);
                            SportType.HomeInning5 = Ascii(packet[27]);
                            SportType.HomeInning6 = Ascii(packet[29]);
                            SportType.HomeInning7 = Ascii(packet[31]);
                            SportType.HomeInning8 = Ascii(packet[33]);
                            SportType.HomeInning9 = Ascii(packet[35]);
                            SportType.HomeInning10 = Ascii(packet[37]);
                            break;
                        case 0x56:
                            SportType.GuestRunTens = Ascii(packet[13]);
                            SportType.GuestRunOnes = Ascii(packet[14]);
                            SportType.GuestHitsTens = Ascii(packet[15]);
                            SportType.GuestHitsOnes = Ascii(packet[16]);
                            SportType.GuestErrors = Ascii(packet[17]);

                            SportType.GuestInning1 = Ascii(packet[19]);
                            SportType.GuestInning2 = Ascii(packet[21]);
                            SportType.GuestInning3 = Ascii(packet[23]);
                            SportType.GuestInning4 = Ascii(packet[25]);
                            SportType.GuestInning5 = Ascii(packet[27]);
                            SportType.GuestInning6 = Ascii(packet[29]);
                            SportType.GuestInning7 = Ascii(packet[31]);
                            SportType.GuestInning8 = Ascii(packet[33]);
                            SportType.GuestInning9 = Ascii(packet[35]);
                            SportType.GuestInning10 = Ascii(packet[37]);
                            break;
                    }
                    break;
            }

            return SportType;
        }
    }
}
