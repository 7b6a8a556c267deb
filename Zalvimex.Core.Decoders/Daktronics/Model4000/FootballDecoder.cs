/*
 * Decodes a sixteen-byte football payload into one Football object that is reused and returned by
 * every Decode call. Scores sit at indices 4 to 7. The payload also carries the down, to-go
 * distance, ball-on position and quarter, and each digit goes through Digit4000.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    internal class FootballDecoder : DecoderCommon, IDecoder
    {

        #region Constructors

        public FootballDecoder()
        {
            _sport = new Football();
        }

        #endregion

        #region Members

        private readonly Football _sport;

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;



            var secTens = Digit4000(packet[3]); // We need this twice, so load it now
            // A blank at index 3 selects seconds and tenths from indices 0 to 2, with minutes
            // forced to '0'. Otherwise indices 0 to 3 are read as MM:SS with tenths '0', so
            // '1','2','3','4' becomes 12:34.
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

            // Scorer information data, tens and ones
            _sport.HomeScoreTens = Digit4000(packet[4]);
            _sport.HomeScoreOnes = Digit4000(packet[5]);
            _sport.GuestScoreTens = Digit4000(packet[6]);
            _sport.GuestScoreOnes = Digit4000(packet[7]);

            // Down information
            _sport.Down = Digit4000(packet[9]);

            // To Go information
            _sport.ToGoTens = Digit4000(packet[10]);
            _sport.ToGoOnes = Digit4000(packet[11]);

            // Ball on information
            _sport.BallOnTens = Digit4000(packet[12]);
            _sport.BallOnOnes = Digit4000(packet[13]);

            // Quarter of play information
            _sport.Quarter = Digit4000(packet[14]);

            // This is the shared instance, so a caller that keeps it sees the next decode's
            // values.
            return _sport;
        }
        #endregion
    }

}
