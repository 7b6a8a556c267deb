/*
 * Decodes a V2W soccer frame with the same byte layout as the V2E soccer decoder, but converts
 * each byte with SpectrumAscii rather than SpectrumAscii2. The clock is at bytes 1–4, scores at
 * 5–8, shots at 9–10 and 15–16, and the period at 12.
 */
namespace Zalvimex.Core.Decoders.Spectrum.V2W
{
    internal class Soccer84Decoder : DecoderBase<Contracts.Soccer>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Soccer;

            Sport.ClockMode = ':';
            Sport.ClockMinutesTens = SpectrumAscii(packet[1]);
            Sport.ClockMinutesOnes = SpectrumAscii(packet[2]);
            Sport.ClockSecondTens = SpectrumAscii(packet[3]);
            Sport.ClockSecondOnes = SpectrumAscii(packet[4]);
            Sport.ClockTenthsSecond = '0';
            Sport.HomeScoreTens = SpectrumAscii(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii(packet[6]);
            Sport.HomeShotTens = SpectrumAscii(packet[9]);
            Sport.HomeShotOnes = SpectrumAscii(packet[10]);
            Sport.GuestScoreTens = SpectrumAscii(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii(packet[8]);
            Sport.GuestShotTens = SpectrumAscii(packet[15]);
            Sport.GuestShotOnes = SpectrumAscii(packet[16]);
            Sport.Period = SpectrumAscii(packet[12]);
            // Penalties join two converted bytes in reverse order: 22 before 21 for home, and 24
            // before 23 for guest.
            Sport.HomePenalties = $"{SpectrumAscii(packet[22])}{SpectrumAscii(packet[21])}";
            Sport.GuestPenalties = $"{SpectrumAscii(packet[24])}{SpectrumAscii(packet[23])}";

            return Sport;
        }
    }
}
