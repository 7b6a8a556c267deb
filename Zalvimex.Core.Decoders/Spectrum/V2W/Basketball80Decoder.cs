/*
 * Decodes one Spectrum basketball frame into the decoder's Basketball object by reading fixed byte
 * offsets and running most digit bytes through SpectrumAscii. Byte 12 selects the clock layout and
 * carries the possession arrows, byte 14 holds the score hundreds and bonus flags, and byte 11
 * holds the double-bonus flags. Every field set here is reassigned on each call, so nothing from
 * an earlier frame survives in them. The highest offset read is 31, so the packet needs at least
 * 32 bytes; the frame lengths FramePackage accepts (35, 41, 44) all exceed that.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum.V2W
{
    internal class Basketball80Decoder : DecoderBase<Basketball>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Basketball;
            const byte MASK_TENTHS = 8;
            const byte POSSESSION_LEFT = 1;
            const byte POSSESSION_RIGHT = 2;
            // run clock and play clock
            // tenths digit 2 bytes
            if ((packet[12] & MASK_TENTHS) != 0)
            {
                Sport.ClockMode = ':';
                Sport.ClockMinutesTens = SpectrumAscii(packet[1]);
                Sport.ClockMinutesOnes = SpectrumAscii(packet[2]);
                Sport.ClockSecondTens = SpectrumAscii(packet[3]);
                Sport.ClockSecondOnes = SpectrumAscii(packet[4]);
                Sport.ClockTenthsSecond = '0';
            }
            else
            {
                Sport.ClockMode = '.';
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                Sport.ClockSecondTens = SpectrumAscii(packet[1]);
                Sport.ClockSecondOnes = SpectrumAscii(packet[2]);
                Sport.ClockTenthsSecond = SpectrumAscii(packet[3]);
            }
            // possession
            if ((packet[12] & POSSESSION_LEFT) != 0)
            {
                Sport.HomePossession = '<';
            }
            else
            {
                Sport.HomePossession = ' ';
            }
            if ((packet[12] & POSSESSION_RIGHT) != 0)
            {
                Sport.GuestPossession = '>';
            }
            else
            {
                Sport.GuestPossession = ' ';
            }
            Sport.ShotClockSecondTens = SpectrumAscii(packet[25]);
            Sport.ShotClockSecondOnes = SpectrumAscii(packet[26]);

            // points
            if ((packet[14] & 1) != 0)
            {
                Sport.HomeScoreHundreds = '1';
            }
            else
            {
                Sport.HomeScoreHundreds = ' ';
            }
            Sport.HomeScoreTens = SpectrumAscii(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii(packet[6]);

            if ((packet[14] & 2) != 0)
            {
                Sport.GuestScoreHundreds = '1';
            }
            else
            {
                Sport.GuestScoreHundreds = ' ';
            }
            Sport.GuestScoreTens = SpectrumAscii(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii(packet[8]);

            Sport.HomeFoulTens = SpectrumAscii(packet[21]);
            Sport.HomeFoulOnes = SpectrumAscii(packet[22]);
            Sport.GuestFoulTens = SpectrumAscii(packet[16]);
            Sport.GuestFoulOnes = SpectrumAscii(packet[24]);
            // The full and partial timeout fields take nothing from the frame and are blanked on
            // every call.
            Sport.HomeFullTimeouts = ' ';
            Sport.HomePartialTimeouts = ' ';
            Sport.GuestFullTimeouts = ' ';
            Sport.GuestPartialTimeouts = ' ';

            // full bonus
            if ((packet[14] & 4) != 0)
            {
                Sport.HomeBonus = 'B';
            }
            else
            {
                Sport.HomeBonus = ' ';
            }
            if ((packet[14] & 8) != 0)
            {
                Sport.GuestBonus = 'B';
            }
            else
            {
                Sport.GuestBonus = ' ';
            }

            // double bonus
            if ((packet[11] & 8) != 0)
            {
                Sport.HomeDoubleBonus = 'B';
            }
            else
            {
                Sport.HomeDoubleBonus = ' ';
            }
            if ((packet[11] & 4) != 0)
            {
                Sport.GuestDoubleBonus = 'B';
            }
            else
            {
                Sport.GuestDoubleBonus = ' ';
            }
            Sport.HomeTimeouts = SpectrumAscii(packet[30]);
            Sport.GuestTimeouts = SpectrumAscii(packet[31]);
            Sport.Period = SpectrumAscii(packet[23]);

            return Sport;
        }
    }
}
