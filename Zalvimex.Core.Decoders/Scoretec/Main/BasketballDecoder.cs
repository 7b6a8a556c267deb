/*
 * Turns a framed Scoretec basketball packet into the shared Basketball state by reading fixed byte
 * offsets. It reads clock digits, a flag byte for possession and bonus, the period, scores, fouls
 * and the last foul's player. ScoretecProtocol passes only 27-byte packets, so indexes up to 25
 * stay in range.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Scoretec.Main
{
    /*------------------------------------------------------------------------
	 * Sport:	Basketball
	 * Vendor:	Scoretec
	 * 
	 * Description:
	 * ------------
	 * Protocol for basketball scoreboards.
	 *------------------------------------------------------------------------*/

    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// One instance is reused and returned by every Decode call, so any field a packet does not
        /// rewrite keeps its earlier value.
        /// </summary>
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            _sport.ClockMode = ':';
            // Clock digits sit in reverse order, from minutes tens at offset 25 down to seconds
            // ones at offset 22.
            _sport.ClockMinutesTens = Digit(packet[25]);
            _sport.ClockMinutesOnes = Digit(packet[24]);
            _sport.ClockSecondTens = Digit(packet[23]);
            _sport.ClockSecondOnes = Digit(packet[22]);

            // Possession is only set here, never cleared. If neither bit 4 nor bit 1 is set, the
            // previous arrows stay; if both are set, the guest branch runs last and wins.
            if ((packet[16] & 4) != 0)
            {
                _sport.HomePossession = '<';
                _sport.GuestPossession = ' ';
            }

            if ((packet[16] & 1) != 0)
            {
                _sport.HomePossession = ' ';
                _sport.GuestPossession = '>';
            }

            if ((packet[16] & 8) != 0)
            {
                _sport.HomeBonus = 'B';
            }
            else
            {
                _sport.HomeBonus = ' ';
            }

            if ((packet[16] & 2) != 0)
            {
                _sport.GuestBonus = 'B';
            }
            else
            {
                _sport.GuestBonus = ' ';
            }

            _sport.Period = Bcd(packet[14], 0);

            // The hundreds place is only ever blank or '1', set when any bit of the mask is on.
            // Tens and ones come from separate bytes.
            if ((packet[21] & 0x50) != 0)
            {
                _sport.HomeScoreHundreds = '1';
            }
            else
            {
                _sport.HomeScoreHundreds = ' ';
            }

            _sport.HomeScoreTens = Digit(packet[20]);
            _sport.HomeScoreOnes = Digit(packet[19]);

            if ((packet[21] & 0x22) != 0)
            {
                _sport.GuestScoreHundreds = '1';
            }
            else
            {
                _sport.GuestScoreHundreds = ' ';
            }

            _sport.GuestScoreTens = Digit(packet[18]);
            _sport.GuestScoreOnes = Digit(packet[17]);
            _sport.HomeFoulTens = Digit(packet[13]);
            _sport.HomeFoulOnes = Digit(packet[12]);
            _sport.GuestFoulTens = Digit(packet[8]);
            _sport.GuestFoulOnes = Digit(packet[7]);
            _sport.FoulPlayerTens = Digit(packet[10]);
            _sport.FoulPlayerOnes = Digit(packet[9]);
            _sport.FoulPlayerNumberOfFouls = Digit(packet[11]);

            return _sport;
        }
    }
}
