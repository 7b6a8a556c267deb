using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    /// <summary>
    /// Decodes the 16-byte Model 4000 basketball payload; byte 9 and byte 8 carry bit flags instead
    /// of digits.
    /// </summary>
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {

        #region Constructors

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        #endregion

        #region Members

        private readonly Basketball _sport;

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // Decode the numeric game clock for API
            var secTens = Digit4000(packet[3]); // We need this twice, so load it now
            // A blank fourth digit marks a sub-minute display, so the first three digits are
            // seconds and tenths.
            if (secTens == ' ')
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Digit4000(packet[0]);
                _sport.ClockSecondOnes = Digit4000(packet[1]);
                _sport.ClockTenthsSecond = Digit4000(packet[2]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Digit4000(packet[0]);
                _sport.ClockMinutesOnes = Digit4000(packet[1]);
                _sport.ClockSecondTens = Digit4000(packet[2]);
                _sport.ClockSecondOnes = secTens;
                _sport.ClockTenthsSecond = '0';

            }

            // Shot clock isn't used, but send blank values for consistency
            _sport.ShotClockSecondTens = _Blank;
            _sport.ShotClockSecondOnes = _Blank;


            // Decode Digit 8
            // Hundreds is a single binary decision
            if ((packet[9] & 0x03) == 0)
                _sport.HomeScoreHundreds = '1';
            else
                _sport.HomeScoreHundreds = _Blank;

            _sport.HomeScoreTens = Digit4000(packet[4]);
            _sport.HomeScoreOnes = Digit4000(packet[5]);

            // Decode Digit 9
            // Hundreds is a single binary decision
            if ((packet[9] & 0x0C) == 0)
                _sport.GuestScoreHundreds = '1';
            else
                _sport.GuestScoreHundreds = _Blank;

            _sport.GuestScoreTens = Digit4000(packet[6]);
            _sport.GuestScoreOnes = Digit4000(packet[7]);


            // Decode Digit 10 - This is a craZy one because the both home and guest fouls
            // have separate binary values for the tens and hundreds digits
            if ((packet[9] & 0x30) == 0)
                _sport.HomeFoulTens = '1';
            else
                _sport.HomeFoulTens = _Blank;

            _sport.HomeFoulOnes = Digit4000(packet[10]);

            if ((packet[9] & 0xC0) == 0)
                _sport.GuestFoulTens = '1';
            else
                _sport.GuestFoulTens = _Blank;

            _sport.GuestFoulOnes = Digit4000(packet[11]);


            // Decode bits of Digit 8 for Possession and bonus indicators
            if ((packet[8] & 0x04) == 0)
                _sport.HomePossession = '<';
            else
                _sport.HomePossession = _Blank;

            if ((packet[8] & 0x08) == 0)
                _sport.GuestPossession = '>';
            else
                _sport.GuestPossession = _Blank;

            if ((packet[8] & 0x10) == 0)
                _sport.HomeBonus = 'B';
            else
                _sport.HomeBonus = _Blank;

            if ((packet[8] & 0x20) == 0)
                _sport.GuestBonus = 'B';
            else
                _sport.GuestBonus = _Blank;

            // Decode Digits 12-14
            _sport.FoulPlayerTens = Digit4000(packet[12]);
            _sport.FoulPlayerOnes = Digit4000(packet[13]);
            _sport.FoulPlayerNumberOfFouls = Digit4000(packet[14]);


            // Timeouts
            _sport.HomeFullTimeouts = _Blank;
            _sport.HomePartialTimeouts = _Blank;
            _sport.GuestFullTimeouts = _Blank;
            _sport.GuestPartialTimeouts = _Blank;
            _sport.HomeTimeouts = _Blank;
            _sport.GuestTimeouts = _Blank;

            // Decode the Period
            _sport.Period = Digit4000(packet[15]);

            return _sport;
        }
        #endregion
    }

}
