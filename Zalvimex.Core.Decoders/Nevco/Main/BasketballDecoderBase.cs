/*
 * Holds the decoding shared by basketball layouts. Subclasses call SetData first, then write their
 * own fields into the same Sport object and return it. Sport is created once per decoder and
 * reused for every packet.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Decoders.Utilities;

    /// <summary>
    /// Basketball decoder
    /// </summary>
    public abstract class BasketballDecoderBase : DecoderCommon, IDecoder
    {
        
        protected readonly Basketball Sport;

        protected BasketballDecoderBase()
        {
            Sport = new Basketball();
        }
        public abstract Sport Decode(byte[] packet);

        protected void SetData( byte[] packet)
        {
            Sport.EventId = EventType.Basketball;
            // Minutes tens is split across two bytes: bits 0x0C of byte 30 and bits 0x03 of byte
            // 17. For example, 0x04 and 0x01 combine to 0x05. The mask keeps byte 17's bonus bits
            // 0x04/0x08 out.
            var combinedValue = (byte) ((packet[30] & 0x0C) | (packet[17] & 0x03));
            var clock = Util.StringToInt( new string(Bcd(combinedValue, 0), 1) + new string(Bcd(packet[19], 0), 1));
            // The two minute digits are joined and parsed. A positive value shows minutes and
            // seconds with tenths fixed at '0'; otherwise seconds and tenths are shown, with
            // minutes as '0'.
            if (clock > 0)
            {
                Sport.ClockMode = ':';
                Sport.ClockMinutesTens = Bcd(combinedValue, 0);
                Sport.ClockMinutesOnes = Bcd(packet[19], 0);
                Sport.ClockSecondTens = Bcd(packet[21], 7, 0);
                Sport.ClockSecondOnes = Bcd(packet[23], 0);
                Sport.ClockTenthsSecond = '0';
            }
            else
            {
                Sport.ClockMode = '.';
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                Sport.ClockSecondTens = Bcd(packet[21], 7, 0);
                Sport.ClockSecondOnes = Bcd(packet[23], 0);
                Sport.ClockTenthsSecond = Bcd(packet[32], 0);
            }
            // The whole shot clock is blanked when its ones digit decodes to a space.
            if (Bcd(packet[6], 0) != ' ')
            {
                Sport.ShotClockSecondTens = NevcoShotclockBcd((packet[4]), 0);
                Sport.ShotClockSecondOnes = Bcd(packet[6], 0);
            }else
            {
                Sport.ShotClockSecondTens = ' ';
                Sport.ShotClockSecondOnes = ' ';
            }
            Sport.HomePossession = (packet[25] & 0x04) != 0 ? '<' : ' ';
            Sport.GuestPossession = (packet[25] & 0x08) != 0 ? '>' : ' ';
            Sport.Horn = ((packet[21] & 0x08) != 0) ? 'H' : ' ';
            // Score hundreds is a single bit of byte 29 (0x04 home, 0x08 guest), so scores show up
            // to 199.
            Sport.HomeScoreHundreds = ((packet[29] & 0x04) != 0) ? '1' : ' ';
            Sport.HomeScoreTens =Bcd(packet[15], 0);
            Sport.HomeScoreOnes = BcdZeroBlank(packet[13], 0);
            Sport.GuestScoreHundreds = ((packet[29] & 0x08) != 0) ? '1' : ' ';
            Sport.GuestScoreTens = Bcd(packet[33], 0);
            Sport.GuestScoreOnes = BcdZeroBlank(packet[31], 0);
            Sport.HomeBonus = ((packet[17] & 0x04) != 0) ? 'B' : ' ';
            Sport.GuestBonus = ((packet[17] & 0x08) != 0) ? 'B' : ' ';
            Sport.FoulPlayerTens = Bcd(packet[5], 0);
            Sport.FoulPlayerOnes = Bcd(packet[7], 0);
            Sport.FoulPlayerNumberOfFouls = Bcd(packet[3], 0);
            Sport.Period = NevcoDigit(packet[27], 0);
        }

     
    }
}
