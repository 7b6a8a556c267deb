/*
 * Maps a Main-protocol baseball frame, with one coded byte per digit, onto BaseballSoftball
 * fields, then derives the current inning and half from the filled Sport through
 * DecoderCommon.TopBottomInning. Counts sit at bytes 1–3; runs, at-bat, hits and errors at 5–20;
 * and guest/home line-score pairs for innings 1–10 at 21–40. A frame shorter than 41 bytes
 * therefore throws an index exception.
 */
namespace Zalvimex.Core.Decoders.Spectrum.Main
{
    internal class BaseballDecoder : DecoderBase<Contracts.BaseballSoftball>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Baseball;

            // Each byte goes through SpectrumAscii2 on its own; bytes 0, 4 and 11–14 are not read.
            Sport.Balls = SpectrumAscii2(packet[1]);
            Sport.Strikes = SpectrumAscii2(packet[2]);
            Sport.Outs = SpectrumAscii2(packet[3]);

            Sport.HomeRunTens = SpectrumAscii2(packet[5]);
            Sport.HomeRunOnes = SpectrumAscii2(packet[6]);
            Sport.GuestRunTens = SpectrumAscii2(packet[7]);
            Sport.GuestRunOnes = SpectrumAscii2(packet[8]);
            Sport.AtBatTens = SpectrumAscii2(packet[9]);
            Sport.AtBatOnes = SpectrumAscii2(packet[10]);

            Sport.HomeHitsTens = SpectrumAscii2(packet[15]);
            Sport.HomeHitsOnes = SpectrumAscii2(packet[16]);

            Sport.GuestHitsTens = SpectrumAscii2(packet[17]);
            Sport.GuestHitsOnes = SpectrumAscii2(packet[18]);

            Sport.HomeErrors = SpectrumAscii2(packet[19]);

            Sport.GuestErrors = SpectrumAscii2(packet[20]);

            Sport.GuestInning1 = SpectrumAscii2(packet[21]);
            Sport.HomeInning1 = SpectrumAscii2(packet[22]);

            Sport.GuestInning2 = SpectrumAscii2(packet[23]);
            Sport.HomeInning2 = SpectrumAscii2(packet[24]);

            Sport.GuestInning3 = SpectrumAscii2(packet[25]);
            Sport.HomeInning3 = SpectrumAscii2(packet[26]);

            Sport.GuestInning4 = SpectrumAscii2(packet[27]);
            Sport.HomeInning4 = SpectrumAscii2(packet[28]);

            Sport.GuestInning5 = SpectrumAscii2(packet[29]);
            Sport.HomeInning5 = SpectrumAscii2(packet[30]);

            Sport.GuestInning6 = SpectrumAscii2(packet[31]);
            Sport.HomeInning6 = SpectrumAscii2(packet[32]);

            Sport.GuestInning7 = SpectrumAscii2(packet[33]);
            Sport.HomeInning7 = SpectrumAscii2(packet[34]);

            Sport.GuestInning8 = SpectrumAscii2(packet[35]);
            Sport.HomeInning8 = SpectrumAscii2(packet[36]);

            Sport.GuestInning9 = SpectrumAscii2(packet[37]);
            Sport.HomeInning9 = SpectrumAscii2(packet[38]);

            Sport.GuestInning10 = SpectrumAscii2(packet[39]);
            Sport.HomeInning10 = SpectrumAscii2(packet[40]);

            // Called only after every field above is set, so whatever it reads from Sport belongs
            // to this frame; the result is indexed as tens, ones, then a half marker.
            var inningTensOnes = Utilities.DecoderCommon.TopBottomInning(Sport);

            // 'T' shows the dot under top and blanks bottom, and 'B' does the reverse. Any other
            // marker leaves TopBottomInning and both dots as they were, while the inning digits
            // below are still taken.
            if (inningTensOnes[2] == 'T')
            {
                Sport.TopBottomInning = 'T';
                Sport.TopOfInning = '.';
                Sport.BottomOfInning = ' ';
            }

            if (inningTensOnes[2] == 'B')
            {
                Sport.TopBottomInning = 'B';
                Sport.TopOfInning = ' ';
                Sport.BottomOfInning = '.';
            }

            Sport.InningTens = inningTensOnes[0];
            Sport.InningOnes = inningTensOnes[1];

            return Sport;
        }
    }
}
