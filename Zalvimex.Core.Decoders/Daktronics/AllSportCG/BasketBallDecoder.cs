/*
 * Decodes an AllSportCG basketball packet into one reused Basketball object. The packet is turned
 * into a character array and the game clock format is chosen from the character at index 6. The
 * shot clock, scores, fouls, timeouts and period are then copied from fixed indexes up to 29. No
 * length check is made before indexing.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    public class BasketBallDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketBallDecoder()
        {
            _sport = new Basketball();
        }


        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            var datArray = AsciiArray(packet);
            // A '.' at index 6 means a seconds.tenths display: minutes are forced to "00", seconds
            // come from 4-5 and tenths from 7. For example "45.3" at 4-7 gives 00:45.3. Otherwise
            // minutes come from 1-2, seconds from 4-5, and tenths are forced to '0'.
            if (datArray[6] == '.')
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = datArray[4];
                _sport.ClockSecondOnes = datArray[5];
                _sport.ClockTenthsSecond = datArray[7];
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = datArray[1];
                _sport.ClockMinutesOnes = datArray[2];
                _sport.ClockSecondTens = datArray[4];
                _sport.ClockSecondOnes = datArray[5];
                _sport.ClockTenthsSecond = '0';
            }

            _sport.InternalClockStatus = datArray[8];
            _sport.ShotClockSecondTens = datArray[9];
            _sport.ShotClockSecondOnes = datArray[10];
            _sport.HomeScoreHundreds = datArray[13];
            _sport.HomeScoreTens = datArray[14];
            _sport.HomeScoreOnes = datArray[15];
            _sport.GuestScoreHundreds = datArray[16];
            _sport.GuestScoreTens = datArray[17];
            _sport.GuestScoreOnes = datArray[18];
            _sport.HomeFoulTens = datArray[19];
            _sport.HomeFoulOnes = datArray[20];
            _sport.GuestFoulTens = datArray[21];
            _sport.GuestFoulOnes = datArray[22];
            _sport.HomeFullTimeouts = datArray[23];
            _sport.HomePartialTimeouts = datArray[24];
            // Each team's timeout group is full, partial, total: home uses 23, 24 and 25, and
            // guest uses 26, 27 and 28.
            _sport.GuestFullTimeouts = datArray[26];
            _sport.GuestPartialTimeouts = datArray[27];
            _sport.HomeTimeouts = datArray[25];
            _sport.GuestTimeouts = datArray[28];
            _sport.Period = datArray[29];

            return _sport;
        }
    }
}
