/*
 * Decodes a V2W volleyball frame through SpectrumAscii. Two-digit scores come from bytes 5–8,
 * games won for home and guest from bytes 22 and 24, and the set number from byte 23, which sits
 * between them.
 */
namespace Zalvimex.Core.Decoders.Spectrum.V2W
{
    internal class VolleyballDecoder : DecoderBase<Contracts.Volleyball>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Volleyball;

            Sport.HomeScoreTens = SpectrumAscii(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii(packet[6]);
            Sport.GuestScoreTens = SpectrumAscii(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii(packet[8]);
            Sport.HomeGamesWon = SpectrumAscii(packet[22]);
            Sport.GuestGamesWon = SpectrumAscii(packet[24]);
            Sport.Set = SpectrumAscii(packet[23]);

            return Sport;
        }
    }
}
