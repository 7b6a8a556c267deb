/*
 * Parses a Main-protocol basketball frame that carries text rather than coded bytes. The bytes
 * between the first and the last are read as UTF-8 and split on commas into clock, home score,
 * guest score and period. The clock text chooses between a minutes:seconds display and a
 * seconds-and-tenths display. Each score is right-aligned into hundreds, tens and ones with blank
 * padding.
 */
using System;
using System.Linq;
using System.Text;

namespace Zalvimex.Core.Decoders.Spectrum.Main
{
    internal class BasketballDecoder : DecoderBase<Contracts.Basketball>, Utilities.IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Basketball;

            // Index 1 skips the leading byte (the 0x3E the Main protocol requires), and the count
            // drops the final byte as well. A frame with fewer than four comma fields makes the
            // later indexing throw.
            var strPacket = Encoding.UTF8.GetString(packet, 1, packet.Length - 2);

            var strClockScoreQuarter = strPacket.Split(',');

            var clockTime = strClockScoreQuarter[0].ToCharArray();

            // Minutes of "00" switch to tenths: "00:45.3" gives '0','0','4','5' and tenth '3' from
            // characters 3, 4 and 6. Otherwise "12:34" gives '1','2','3','4' with tenth '0'.
            if(clockTime[0] == '0' && clockTime[1] == '0')
            {
                Sport.ClockMode = '.';
                Sport.ClockMinutesTens = '0';
                Sport.ClockMinutesOnes = '0';
                Sport.ClockSecondTens = clockTime[3];
                Sport.ClockSecondOnes = clockTime[4];
                Sport.ClockTenthsSecond = clockTime[6];
            }
            else
            {
                Sport.ClockMode = ':';
                Sport.ClockMinutesTens = clockTime[0];
                Sport.ClockMinutesOnes = clockTime[1];
                Sport.ClockSecondTens = clockTime[3];
                Sport.ClockSecondOnes = clockTime[4];
                Sport.ClockTenthsSecond = '0';
            }

            var homeScore = strClockScoreQuarter[1].ToCharArray();
            // A score of one to three characters fills from the right, e.g. "7" becomes ' ','
            // ','7'; an empty or longer field matches no case and leaves the home digits
            // unchanged.
            switch (homeScore.Length)
            {
                case 1:
                    Sport.HomeScoreHundreds = ' ';
                    Sport.HomeScoreTens = ' ';
                    Sport.HomeScoreOnes = homeScore[0];
                    break;
                case 2:
                    Sport.HomeScoreHundreds = ' ';
                    Sport.HomeScoreTens = homeScore[0];
                    Sport.HomeScoreOnes = homeScore[1];
                    break;
                case 3:
                    Sport.HomeScoreHundreds = homeScore[0];
                    Sport.HomeScoreTens = homeScore[1];
                    Sport.HomeScoreOnes = homeScore[2];
                    break;
            }

            var guestScore = strClockScoreQuarter[2].ToCharArray();
            switch (guestScore.Length)
            {
                case 1:
                    Sport.GuestScoreHundreds = ' ';
                    Sport.GuestScoreTens = ' ';
                    Sport.GuestScoreOnes = guestScore[0];
                    break;
                case 2:
                    Sport.GuestScoreHundreds = ' ';
                    Sport.GuestScoreTens = guestScore[0];
                    Sport.GuestScoreOnes = guestScore[1];
                    break;
                case 3:
                    Sport.GuestScoreHundreds = guestScore[0];
                    Sport.GuestScoreTens = guestScore[1];
                    Sport.GuestScoreOnes = guestScore[2];
                    break;
            }

            var quarter = strClockScoreQuarter[3].ToCharArray();
            Sport.Period = quarter.Any() ? quarter[0] : ' ';

            return Sport;
        }   
    }
}
