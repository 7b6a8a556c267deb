/*
 * Decodes a sixteen-byte hockey payload into one HockeyLacrosse object that is reused across calls
 * and tagged with EventType.Hockey. The clock is read from indices 0 to 3 in one of two layouts.
 * Scores, shots on goal and the period are then copied digit by digit through Digit4000.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    internal class HockeyDecoder : DecoderCommon, IDecoder
    {

        #region Constructors

        public HockeyDecoder()
        {
            _sport = new HockeyLacrosse();
        }
        #endregion

        #region Members

        private readonly HockeyLacrosse _sport;

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Hockey;

            // Decode the numeric game clock for API
            var secTens = Digit4000(packet[3]); // We need this twice, so load it now
            // A blank at index 3 means the clock shows seconds and tenths in indices 0 to 2, with
            // minutes forced to '0'. Any other value reads indices 0 to 3 as MM:SS with tenths
            // '0'.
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


            //DIGITS
            _sport.HomeScoreTens = Digit4000(packet[4]);
            _sport.HomeScoreOnes = Digit4000(packet[5]);
            _sport.GuestScoreTens = Digit4000(packet[6]);
            _sport.GuestScoreOnes = Digit4000(packet[7]);

            // Shots on goal skip indices 8 and 9 and use 10 to 13, home first.
            _sport.HomeShotOnGoalTens = Digit4000(packet[10]);
            _sport.HomeShotOnGoalOnes = Digit4000(packet[11]);
            _sport.GuestShotOnGoalTens = Digit4000(packet[12]);
            _sport.GuestShotOnGoalOnes = Digit4000(packet[13]);

            _sport.Period = Digit4000(packet[15]);

            return _sport;
        }

        #endregion
    }

}
