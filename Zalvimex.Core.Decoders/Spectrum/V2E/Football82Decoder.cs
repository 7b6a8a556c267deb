/*
 * Decodes a V2E football frame into Football fields. Every digit is a byte passed through
 * SpectrumAscii2, the game clock is always shown as minutes:seconds with a '0' tenth, and
 * possession is read from byte 12. Bytes up to index 26 are read, within the frame lengths the V2E
 * protocol lets through.
 */
namespace Zalvimex.Core.Decoders.Spectrum.V2E
{
    internal class Football82Decoder : DecoderBase<Contracts.Football>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Football;

            Sport.ClockMode = ':';
            Sport.ClockMinutesTens = SpectrumAscii2(packet[1]);
            Sport.ClockMinutesOnes = SpectrumAscii2(packet[2]);
            Sport.ClockSecondTens = SpectrumAscii2(packet[3]);
            Sport.ClockSecondOnes = SpectrumAscii2(packet[4]);
            Sport.ClockTenthsSecond = '0';

            // Byte 12 is matched as a whole value, not as bit flags: 0x35 gives home possession,
            // 0x41 gives guest possession, and any other value blanks both arrows.
            if (packet[12] == 0x35)
            {
                Sport.HomePossession = '<';
            }
            else
            {
                Sport.HomePossession = ' ';
            }

            if (packet[12] == 0x41)
            {
                Sport.GuestPossession = '>';
            }
            else
            {
                Sport.GuestPossession = ' ';
            }

            Sport.HomeScoreTens = SpectrumAscii2(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii2(packet[6]);
            Sport.GuestScoreTens = SpectrumAscii2(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii2(packet[8]);
            Sport.BallOnTens = SpectrumAscii2(packet[15]);
            Sport.BallOnOnes = SpectrumAscii2(packet[16]);
            // Distance-to-go comes from bytes 9–10, ahead of ball-on at 15–16 in the frame.
            Sport.ToGoTens = SpectrumAscii2(packet[9]);
            Sport.ToGoOnes = SpectrumAscii2(packet[10]);
            Sport.Down = SpectrumAscii2(packet[21]);

            Sport.HomeTimeouts = SpectrumAscii2(packet[22]);

            Sport.Quarter = SpectrumAscii2(packet[23]);

            Sport.GuestTimeouts = SpectrumAscii2(packet[24]);
            Sport.PlayClockTens = SpectrumAscii2(packet[25]);
            Sport.PlayClockOnes = SpectrumAscii2(packet[26]);

            return Sport;
        }
    }
}
