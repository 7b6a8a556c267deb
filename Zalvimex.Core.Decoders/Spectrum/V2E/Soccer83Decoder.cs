/*
 * Decodes a V2E soccer frame. The clock (always minutes:seconds), scores, shots and period are
 * single bytes passed through SpectrumAscii2, and each team's penalties are a two-character
 * string.
 */
namespace Zalvimex.Core.Decoders.Spectrum.V2E
{
    internal class Soccer83Decoder : DecoderBase<Contracts.Soccer>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Soccer;

            Sport.ClockMode = ':';
            Sport.ClockMinutesTens = SpectrumAscii2(packet[1]);
            Sport.ClockMinutesOnes = SpectrumAscii2(packet[2]);
            Sport.ClockSecondTens = SpectrumAscii2(packet[3]);
            Sport.ClockSecondOnes = SpectrumAscii2(packet[4]);
            Sport.ClockTenthsSecond = '0';
            Sport.HomeScoreTens = SpectrumAscii2(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii2(packet[6]);
            // Shots sit at bytes 9–10 for home but at 15–16 for guest.
            Sport.HomeShotTens = SpectrumAscii2(packet[9]);
            Sport.HomeShotOnes = SpectrumAscii2(packet[10]);
            Sport.GuestScoreTens = SpectrumAscii2(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii2(packet[8]);
            Sport.GuestShotTens = SpectrumAscii2(packet[15]);
            Sport.GuestShotOnes = SpectrumAscii2(packet[16]);
            Sport.Period = SpectrumAscii2(packet[12]);
            // The characters are joined in reverse byte order: home reads byte 22 before 21, and
            // guest reads byte 24 before 23.
            Sport.HomePenalties = $"{SpectrumAscii2(packet[22])}{SpectrumAscii2(packet[21])}";
            Sport.GuestPenalties = $"{SpectrumAscii2(packet[24])}{SpectrumAscii2(packet[23])}";

            return Sport;
        }
    }
}
