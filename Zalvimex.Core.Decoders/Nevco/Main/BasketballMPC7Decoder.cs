/*
 * Decodes basketball packets only when byte 34 equals 0xF4, which requires at least 35 bytes; any
 * other packet returns the reused _sport unchanged apart from EventId. It repeats the
 * BasketballDecoderBase.SetData layout inline and adds double bonus, fouls, timeouts and period.
 * The foul player fields and guest foul ones sit two bytes lower than in the Code1 variant (bytes
 * 1, 3, 5 and 7).
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Decoders.Utilities;

    public class BasketBallMPC7Decoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketBallMPC7Decoder()
        {
            _sport = new Basketball();
        }
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            if (packet[34] == 0xF4)
            {
                // Bits 0x0C of byte 30 and 0x03 of byte 17 form the minutes tens byte; for 0x04
                // and 0x01 that is 0x05.
                var combinedValue = (byte)((packet[30] & 0x0C) | (packet[17] & 0x03));
                var clock = Util.StringToInt(new string(Bcd(combinedValue, 0), 1) + new string(Bcd(packet[19], 0), 1));
                // The two minute digits are joined and parsed. Above zero gives ':' mode with
                // tenths '0'; otherwise '.' mode with minutes '00' and tenths from byte 32.
                if (clock > 0)
                {
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Bcd(combinedValue, 0, '0');
                    _sport.ClockMinutesOnes = Bcd(packet[19], 0);
                    _sport.ClockSecondTens = Bcd(packet[21], 7, 0);
                    _sport.ClockSecondOnes = Bcd(packet[23], 0);
                    _sport.ClockTenthsSecond = '0';
                }
                else
                {
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = Bcd(packet[21], 7, 0);
                    _sport.ClockSecondOnes = Bcd(packet[23], 0);
                    _sport.ClockTenthsSecond = Bcd(packet[32], 0);
                }
                // Both shot clock digits are blanked when the ones digit decodes to a space.
                if (Bcd(packet[6], 0) != ' ')
                {
                    _sport.ShotClockSecondTens = NevcoShotclockBcd((packet[4]), 0);
                    _sport.ShotClockSecondOnes = Bcd(packet[6], 0);
                }
                else
                {
                    _sport.ShotClockSecondTens = ' ';
                    _sport.ShotClockSecondOnes = ' ';
                }
                _sport.HomePossession = (packet[25] & 0x04) != 0 ? '<' : ' ';
                _sport.GuestPossession = (packet[25] & 0x08) != 0 ? '>' : ' ';
                _sport.Horn = ((packet[21] & 0x08) != 0) ? 'H' : ' ';
                // Hundreds is one bit of byte 29 (0x04 home, 0x08 guest), so scores show up to
                // 199; bits 0x01 and 0x02 of the same byte are the foul tens.
                _sport.HomeScoreHundreds = ((packet[29] & 0x04) != 0) ? '1' : ' ';
                _sport.HomeScoreTens = Bcd(packet[15], 0);
                _sport.HomeScoreOnes = BcdZeroBlank(packet[13], 0);
                _sport.GuestScoreHundreds = ((packet[29] & 0x08) != 0) ? '1' : ' ';
                _sport.GuestScoreTens = Bcd(packet[33], 0);
                _sport.GuestScoreOnes = BcdZeroBlank(packet[31], 0);
                _sport.HomeBonus = ((packet[17] & 0x04) != 0) ? 'B' : ' ';
                _sport.GuestBonus = ((packet[17] & 0x08) != 0) ? 'B' : ' ';
                _sport.HomeDoubleBonus = ((packet[20] & 0x04) == 4) ? 'B' : ' ';
                _sport.GuestDoubleBonus = ((packet[20] & 0x08) == 8) ? 'B' : ' ';
                // Foul tens is a single bit, which limits the fouls shown to 19.
                _sport.HomeFoulTens = ((packet[29] & 0x01) != 0) ? '1' : ' ';
                _sport.HomeFoulOnes = Bcd(packet[11], 0);
                _sport.GuestFoulTens = (packet[29] & 0x02) != 0 ? '1' : ' ';
                _sport.GuestFoulOnes = Bcd(packet[7], 0);
                _sport.FoulPlayerTens = Bcd(packet[3], 0);
                _sport.FoulPlayerOnes = Bcd(packet[5], 0);
                _sport.FoulPlayerNumberOfFouls = Bcd(packet[1], 0);
                _sport.GuestTimeouts = Bcd(packet[26], 0);
                _sport.HomeTimeouts = Bcd(packet[28], 0);
                _sport.Period = NevcoDigit(packet[27], 0);
            }
            return _sport;
        }
    }
}
