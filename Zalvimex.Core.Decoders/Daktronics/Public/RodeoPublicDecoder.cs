/*
 * Reads rodeo timing and scoring from one scoreboard text image into a Rodeo object that the
 * decoder owns and refills on each call. It converts the bytes with UTF-8 and reads a single fixed
 * clock layout down to thousandths. Rider, leader and previous-rider numbers and scores are built
 * from character runs that skip some positions, and are then trimmed.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Linq;
using System.Text;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class RodeoPublicDecoder : DecoderCommon, IDecoder
    {
        private readonly Rodeo _sport;
        public RodeoPublicDecoder()
        {
            _sport = new Rodeo();
        }
        public Sport Decode(byte[] packet)
        {
            // Offsets match byte positions only while the image holds single-byte characters. A
            // multi-byte UTF-8 sequence becomes one char and shifts every later offset.
            char[] data = Encoding.UTF8.GetString(packet).ToCharArray();
            _sport.EventId = EventType.Rodeo;

            // The clock is always read as minutes, seconds and three fraction digits from offsets
            // 0, 1, 3, 4, 6, 7 and 8, skipping 2 and 5. ClockMode is a space because no layout
            // choice is made.
            _sport.ClockMode = ' ';
            _sport.ClockMinutesTens = data[0];
            _sport.ClockMinutesOnes = data[1];
            _sport.ClockSecondTens = data[3];
            _sport.ClockSecondOnes = data[4];
            _sport.ClockTenthsSecond = data[6];
            _sport.ClockHundreths = data[7];
            _sport.ClockMilliSeconds = data[8];
            if (data[27] == ' ')
            {
                _sport.InternalClockStatus = 'R';
            }
            else
            {
                _sport.InternalClockStatus = 'S';
            }

            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(data[30]);
            stringBuilder.Append(data[31]);
            stringBuilder.Append(data[32]);
            stringBuilder.Append(data[33]);
            // Trim removes padding, so characters ' ', '1', '2', ' ' at 30 to 33 give "12", and an
            // all-space field gives an empty string. The leader and previous-rider numbers use the
            // same four-character runs from 61 and 84.
            _sport.RiderNumber = stringBuilder.ToString().Trim();

            StringBuilder stringBuilder2 = new StringBuilder();
            // Seven characters from 17 to 25, skipping 19 and 22. The leader and previous-rider
            // scores below use the same pattern starting at 52 and 75.
            stringBuilder2.Append(data[17]);
            stringBuilder2.Append(data[18]);
            stringBuilder2.Append(data[20]);
            stringBuilder2.Append(data[21]);
            stringBuilder2.Append(data[23]);
            stringBuilder2.Append(data[24]);
            stringBuilder2.Append(data[25]);
            _sport.RiderScore = stringBuilder2.ToString().Trim();

            if (data[205] == 'P')
            {
                _sport.Penalty = 'P';
            }
            else
            {
                _sport.Penalty = ' ';
            }
            // An 'F' at offset 204 sets ReRide to 'R', not 'F'; every other character clears it to
            // a space.
            if (data[204] == 'F')
            {
                _sport.ReRide = 'R';
            }
            else
            {
                _sport.ReRide = ' ';
            }

            StringBuilder stringBuilder3 = new StringBuilder();
            stringBuilder3.Append(data[61]);
            stringBuilder3.Append(data[62]);
            stringBuilder3.Append(data[63]);
            stringBuilder3.Append(data[64]);
            _sport.LeaderNumber = stringBuilder3.ToString().Trim();

            StringBuilder stringBuilder4 = new StringBuilder();
            stringBuilder4.Append(data[52]);
            stringBuilder4.Append(data[53]);
            stringBuilder4.Append(data[55]);
            stringBuilder4.Append(data[56]);
            stringBuilder4.Append(data[58]);
            stringBuilder4.Append(data[59]);
            stringBuilder4.Append(data[60]);
            _sport.LeaderScore = stringBuilder4.ToString().Trim();

            StringBuilder stringBuilder5 = new StringBuilder();
            stringBuilder5.Append(data[84]);
            stringBuilder5.Append(data[85]);
            stringBuilder5.Append(data[86]);
            stringBuilder5.Append(data[87]);
            _sport.PrevRiderNumber = stringBuilder5.ToString().Trim();

            StringBuilder stringBuilder6 = new StringBuilder();
            stringBuilder6.Append(data[75]);
            stringBuilder6.Append(data[76]);
            stringBuilder6.Append(data[78]);
            stringBuilder6.Append(data[79]);
            stringBuilder6.Append(data[81]);
            stringBuilder6.Append(data[82]);
            stringBuilder6.Append(data[83]);
            _sport.PrevRiderScore = stringBuilder6.ToString().Trim();

            return _sport;
        }
    }
}
