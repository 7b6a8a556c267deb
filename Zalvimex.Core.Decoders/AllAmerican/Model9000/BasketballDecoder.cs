/*
 * Decodes a Model9000 basketball frame into a Basketball object reused between calls, reading
 * clocks, scores, fouls, timeouts and flags from fixed positions up to byte 24. Possession is
 * written only when one of its bits is set, so otherwise it keeps earlier values.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.Util;
using Sport = Zalvimex.Core.Decoders.Contracts.Basketball;

namespace Zalvimex.Core.Decoders.AllAmerican.Model9000
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        readonly Sport _sport;

        public BasketballDecoder()
        {
            _sport = new Sport();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // When both minute digits of byte 4 are zero the clock switches to seconds and tenths
            // with a '.' separator and tenths from byte 6; otherwise it shows minutes:seconds and
            // tenths stay '0'.
            if (CharToInt(Dec(packet[4], 1)) == 0 && CharToInt(Dec(packet[4], 0)) == 0)
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Dec(packet[5], 1);
                _sport.ClockSecondOnes = Dec(packet[5], 0);
                _sport.ClockTenthsSecond = Dec(packet[6]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Dec(packet[4], 1);
                _sport.ClockMinutesOnes = Dec(packet[4], 0);
                _sport.ClockSecondTens = Dec(packet[5], 1);
                _sport.ClockSecondOnes = Dec(packet[5], 0);
                _sport.ClockTenthsSecond = '0';
            }

            _sport.ShotClockSecondTens = Dec(packet[9], 1);
            _sport.ShotClockSecondOnes = Dec(packet[9], 0);

            // Bit 0x10 of byte 14 marks home and 0x20 guest; if both are set guest wins because it
            // is checked last.
            if ((packet[14] & 0x10) != 0)
            {
                _sport.HomePossession = '<';
                _sport.GuestPossession = ' ';
            }

            if ((packet[14] & 0x20) != 0)
            {
                _sport.GuestPossession = '>';
                _sport.HomePossession = ' ';
            }

            // Bits 0 to 3 of byte 22 each drive one bonus flag, and every flag is rewritten on
            // each call.
            _sport.HomeBonus = (packet[22] & 0x01) != 0 ? 'B' : ' ';
            _sport.GuestBonus = (packet[22] & 0x02) != 0 ? 'B' : ' ';
            _sport.HomeDoubleBonus = (packet[22] & 0x04) != 0 ? 'B' : ' ';
            _sport.GuestDoubleBonus = (packet[22] & 0x08) != 0 ? 'B' : ' ';

            _sport.Period = Dec(packet[17]);

            // The second argument picks the digit, 2 hundreds, 1 tens and 0 ones, and the third is
            // 3 for scores and 2 for fouls.
            _sport.HomeScoreHundreds = Dec(packet[15], 2,3);
            _sport.HomeScoreTens = Dec(packet[15], 1,3);
            _sport.HomeScoreOnes = Dec(packet[15], 0,3);

            _sport.GuestScoreHundreds = Dec(packet[16], 2,3);
            _sport.GuestScoreTens = Dec(packet[16], 1,3);
            _sport.GuestScoreOnes = Dec(packet[16],0,3);

            _sport.HomeFoulTens = Dec(packet[18], 1, 2);
            _sport.HomeFoulOnes = Dec(packet[18], 0, 2);

            _sport.GuestFoulTens = Dec(packet[19], 1, 2);
            _sport.GuestFoulOnes = Dec(packet[19], 0, 2);

            // The fouling player's number is read with Bcd, unlike the Dec reads around it.
            _sport.FoulPlayerTens = Bcd(packet[20], 1);
            _sport.FoulPlayerOnes = Bcd(packet[20], 0);
            _sport.FoulPlayerNumberOfFouls = Dec(packet[21]);

            _sport.HomeTimeouts = Dec(packet[23]);
            _sport.GuestTimeouts = Dec(packet[24]);

            if ((packet[14] & 0x01) != 0)
            {
                _sport.Horn = 'H';
            }
            else
            {
                _sport.Horn = ' ';
            }

            return _sport;
        }
    }
}
