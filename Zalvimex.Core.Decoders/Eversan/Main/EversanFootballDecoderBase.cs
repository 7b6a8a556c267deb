/*
 * Football helpers shared by the Eversan football decoders, each filling part of the held Football
 * object from fixed packet offsets. Scores come from bytes 12–15, down, quarter and timeouts from
 * bytes 20–23, and possession from one flag bit.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class EversanFootballDecoderBase: EversanDecoderBase<Football>
    {
        internal void SetScores(byte[] packet)
        {
            SportType.HomeScoreTens = EversanAscii(packet[12]);
            SportType.HomeScoreOnes = EversanAscii(packet[13]);
            SportType.GuestScoreTens = EversanAscii(packet[14]);
            SportType.GuestScoreOnes = EversanAscii(packet[15]);
        }

        internal void SetDownQuarteAndTimeouts(byte[] packet)
        {
            SportType.Down = EversanAscii(packet[20]);
            SportType.Quarter = EversanAscii(packet[21]);
            SportType.HomeTimeouts = EversanAscii(packet[22]);
            SportType.GuestTimeouts = EversanAscii(packet[23]);
        }

        internal void SetPossession(byte[] packet)
        {
            // Bit 6 of byte 4 selects the side: 0x40 there points '>' at the guest, while 0x00
            // points '<' at the home team.
            if ((packet[4] & (1 << 6)) == 0)
            {
                SportType.HomePossession = '<';
                SportType.GuestPossession = ' ';
            }
            else
            {
                SportType.HomePossession = ' ';
                SportType.GuestPossession = '>';
            }
        }
    }
}
