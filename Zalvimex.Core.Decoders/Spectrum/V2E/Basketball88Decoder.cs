/*
 * Decodes a V2E basketball frame. Most digits are single bytes passed through SpectrumAscii2,
 * while three status bytes (11, 12 and 14) carry bit flags for clock mode, possession, the
 * hundreds digit of each score, bonus and double bonus. Timeouts are one count per team, and the
 * full/partial timeout fields are always blanked. The highest index read is 31, within the 36- or
 * 44-byte frames the V2E protocol accepts.
 */
namespace Zalvimex.Core.Decoders.Spectrum.V2E
{
    internal class Basketball88Decoder : DecoderBase<Contracts.Basketball>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Basketball;

            var specA_10 = packet[11];
            // Subtracting 7 from values at or above 0x40 moves ASCII letters down next to the
            // digits, e.g. 0x43 becomes 0x3C. The low four bits can then be tested as flags for
            // characters '0'–'9' and 'A'–'F'.
            if (specA_10 >= 0x40) specA_10 -= 7;

            var specB_11 = packet[12];
            if (specB_11 >= 0x40) specB_11 -= 7;

            var specC_12 = packet[14];
            if (specC_12 >= 0x40) specC_12 -= 7;

            // With specB bit 3 set, bytes 1–4 are minutes and seconds; with it clear they are
            // seconds and tenths, and the minutes show '0'. For example, status byte 0x39 has bits
            // 0 and 3 set, giving a minutes clock with home possession.
            if ((specB_11 & 8) != 0)
            {
                Sport.ClockMode = ':';
                Sport.ClockMinutesTens = SpectrumAscii2(packet[1]);
                Sport.ClockMinutesOnes = SpectrumAscii2(packet[2]);
                Sport.ClockSecondTens = SpectrumAscii2(packet[3]);
                Sport.ClockSecondOnes = SpectrumAscii2(packet[4]);
                Sport.ClockTenthsSecond = '0';
            }
            else
            {
                Sport.ClockMode = '.';
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                Sport.ClockSecondTens = SpectrumAscii2(packet[1]);
                Sport.ClockSecondOnes = SpectrumAscii2(packet[2]);
                Sport.ClockTenthsSecond = SpectrumAscii2(packet[3]);
            }

            if ((specB_11 & 1) != 0)
            {
                Sport.HomePossession = '<';
            }
            else
            {
                Sport.HomePossession = ' ';
            }

            if ((specB_11 & 2) != 0)
            {
                Sport.GuestPossession = '>';
            }
            else
            {
                Sport.GuestPossession = ' ';
            }

            Sport.ShotClockSecondTens = SpectrumAscii2(packet[25]);
            Sport.ShotClockSecondOnes = SpectrumAscii2(packet[26]);

            // A score's hundreds digit can only be blank or '1', set by specC bit 0 for home and
            // bit 1 for guest.
            if ((specC_12 & 1) != 0)
            {
                Sport.HomeScoreHundreds = '1';
            }
            else
            {
                Sport.HomeScoreHundreds = ' ';
            }

            Sport.HomeScoreTens = SpectrumAscii2(packet[5]);
            Sport.HomeScoreOnes = SpectrumAscii2(packet[6]);

            if ((specC_12 & 2) != 0)
            {
                Sport.GuestScoreHundreds = '1';
            }
            else
            {
                Sport.GuestScoreHundreds = ' ';
            }

            Sport.GuestScoreTens = SpectrumAscii2(packet[7]);
            Sport.GuestScoreOnes = SpectrumAscii2(packet[8]);

            Sport.HomeFoulTens = SpectrumAscii2(packet[21]);
            Sport.HomeFoulOnes = SpectrumAscii2(packet[22]);

            // Guest fouls come from bytes 16 and 24, not from an adjacent pair as home fouls do.
            Sport.GuestFoulTens = SpectrumAscii2(packet[16]);
            Sport.GuestFoulOnes = SpectrumAscii2(packet[24]);

            Sport.HomeFullTimeouts = ' ';
            Sport.HomePartialTimeouts = ' ';

            Sport.GuestFullTimeouts = ' ';
            Sport.GuestPartialTimeouts = ' ';

            if ((specC_12 & 4) != 0)
            {
                Sport.HomeBonus = 'B';
            }
            else
            {
                Sport.HomeBonus = ' ';
            }

            if ((specC_12 & 8) != 0)
            {
                Sport.GuestBonus = 'B';
            }
            else
            {
                Sport.GuestBonus = ' ';
            }

            if ((specA_10 & 8) != 0)
            {
                Sport.HomeDoubleBonus = 'B';
            }
            else
            {
                Sport.HomeDoubleBonus = ' ';
            }

            if ((specA_10 & 4) != 0)
            {
                Sport.GuestDoubleBonus = 'B';
            }
            else
            {
                Sport.GuestDoubleBonus = ' ';
            }

            Sport.HomeTimeouts = SpectrumAscii2(packet[30]);
            Sport.GuestTimeouts = SpectrumAscii2(packet[31]);

            Sport.Period = SpectrumAscii2(packet[23]);

            return Sport;
        }
    }
}
