/*
 * Decodes the FENRENEX form of the AllSportCG basketball packet into one reused Basketball object.
 * The clock and shot clock handling match the standard basketball decoder, including the
 * seconds.tenths format chosen by a '.' at index 6. From the home score onward, fields start at
 * index 11 instead of 13. The timeout fields are packed as home full, home partial, guest full,
 * guest partial, then the two totals, ending with period at 27. There is no length check before
 * indexing.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    public class BasketBallFENRENEXDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketBallFENRENEXDecoder()
        {
            _sport = new Basketball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            var datArray = AsciiArray(packet);
            // A '.' at index 6 switches to seconds.tenths: minutes become "00", seconds come from
            // 4-5 and tenths from 7. Otherwise minutes come from 1-2, seconds from 4-5, and tenths
            // are '0'.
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
            // Scores here start two indexes earlier than in the standard basketball layout: home
            // 11-13 and guest 14-16.
            _sport.HomeScoreHundreds = datArray[11];
            _sport.HomeScoreTens = datArray[12];
            _sport.HomeScoreOnes = datArray[13];
            _sport.GuestScoreHundreds = datArray[14];
            _sport.GuestScoreTens = datArray[15];
            _sport.GuestScoreOnes = datArray[16];
            _sport.HomeFoulTens = datArray[17];
            _sport.HomeFoulOnes = datArray[18];
            _sport.GuestFoulTens = datArray[19];
            _sport.GuestFoulOnes = datArray[20];
            // Unlike the standard layout, the four full and partial counts come first (21-24), and
            // the home and guest totals follow at 25 and 26.
            _sport.HomeFullTimeouts = datArray[21];
            _sport.HomePartialTimeouts = datArray[22];
            _sport.GuestFullTimeouts = datArray[23];
            _sport.GuestPartialTimeouts = datArray[24];
            _sport.HomeTimeouts = datArray[25];
            _sport.GuestTimeouts = datArray[26];
            _sport.Period = datArray[27];
            return _sport;
        }
    }
}
