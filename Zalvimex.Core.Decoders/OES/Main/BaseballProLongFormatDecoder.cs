/*
 * Turns a long-format baseball packet into the BaseballSoftball state held in SportType and
 * returns that same object. Each call sets the event type and clock mode. Only a packet whose byte
 * 1 is 't' has its count, score, per-inning, half-inning, at-bat, inning and pitch fields copied,
 * each through OESAscii. For any other packet the game fields stay as SportType already had them.
 * Inning cells sit on every other byte, and 'G' in byte 2 marks the top half.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class BaseballProLongFormatDecoder : OESDecoderBase<BaseballSoftball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Baseball;
            SportType.ClockMode = ':';
            // Byte 1 is compared raw, not through OESAscii. Once it matches, the highest byte read
            // is 104, so the packet must hold at least 105 bytes or indexing throws
            // IndexOutOfRangeException.
            if (packet[1] == 't')
            {
                SportType.Balls = OESAscii(packet[30]);
                SportType.Strikes = OESAscii(packet[31]);
                SportType.Outs = OESAscii(packet[32]);
                SportType.ErrorFlag = OESAscii(packet[33]);
                // Byte 34, between ErrorFlag and GuestRunTens, is skipped.
                SportType.GuestRunTens = OESAscii(packet[35]);
                SportType.GuestRunOnes = OESAscii(packet[36]);
                SportType.GuestHitsTens = OESAscii(packet[37]);
                SportType.GuestHitsOnes = OESAscii(packet[38]);
                SportType.GuestErrors = OESAscii(packet[39]);
                SportType.HomeRunTens = OESAscii(packet[40]);
                SportType.HomeRunOnes = OESAscii(packet[41]);
                SportType.HomeHitsTens = OESAscii(packet[42]);
                SportType.HomeHitsOnes = OESAscii(packet[43]);
                SportType.HomeErrors = OESAscii(packet[44]);
                // Innings use only even offsets. Guest innings 1 to 10 are at 66, 68 … 84 and home
                // innings are at 86 … 104, so guest inning n is byte 64 + 2n; e.g. inning 3 is 70.
                // The odd bytes between them are never read.
                SportType.GuestInning1 = OESAscii(packet[66]);
                SportType.GuestInning2 = OESAscii(packet[68]);
                SportType.GuestInning3 = OESAscii(packet[70]);
                SportType.GuestInning4 = OESAscii(packet[72]);
                SportType.GuestInning5 = OESAscii(packet[74]);
                SportType.GuestInning6 = OESAscii(packet[76]);
                SportType.GuestInning7 = OESAscii(packet[78]);
                SportType.GuestInning8 = OESAscii(packet[80]);
                SportType.GuestInning9 = OESAscii(packet[82]);
                SportType.GuestInning10 = OESAscii(packet[84]);
                SportType.HomeInning1 = OESAscii(packet[86]);
                SportType.HomeInning2 = OESAscii(packet[88]);
                SportType.HomeInning3 = OESAscii(packet[90]);
                SportType.HomeInning4 = OESAscii(packet[92]);
                SportType.HomeInning5 = OESAscii(packet[94]);
                SportType.HomeInning6 = OESAscii(packet[96]);
                SportType.HomeInning7 = OESAscii(packet[98]);
                SportType.HomeInning8 = OESAscii(packet[100]);
                SportType.HomeInning9 = OESAscii(packet[102]);
                SportType.HomeInning10 = OESAscii(packet[104]);
                // Only 'G' selects the top half; any other byte 2 value falls to bottom. The two
                // marker fields are set as a pair, '.' on the active half and blank on the other.
                if (OESAscii(packet[2]) == 'G')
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
                SportType.AtBatTens = OESAscii(packet[7]);
                SportType.AtBatOnes = OESAscii(packet[8]);
                SportType.InningTens = OESAscii(packet[3]);
                SportType.InningOnes = OESAscii(packet[4]);
                // Each of PitchSpeed and PitchCount is a three-character string joined in byte
                // order, from 27–29 and 24–26 respectively.
                SportType.PitchSpeed = $"{OESAscii(packet[27])}{OESAscii(packet[28])}{OESAscii(packet[29])}";
                SportType.PitchCount = $"{OESAscii(packet[24])}{OESAscii(packet[25])}{OESAscii(packet[26])}";
            }
            return SportType;
        }
    }
}
