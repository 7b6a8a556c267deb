/*
 * Decodes an AllSportCG football packet into one reused Football object. It reads team names, the
 * game and play clocks, scores, possession, timeouts, quarter and down-and-distance from fixed
 * character indexes up to 41.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    public class FootBallDecoder : DecoderCommon, IDecoder
    {
        private readonly Football _sport;

        public FootBallDecoder()
        {
            _sport = new Football();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;
            var datArray = AsciiArray(packet);

            _sport.HomeTeamName = GetStringValue(datArray, 6, 8);
            _sport.GuestTeamName = GetStringValue(datArray, 16, 8);
            // The clock is always treated as minutes:seconds. Unlike basketball and hockey, there
            // is no check for a seconds.tenths format.
            _sport.ClockMode = ':';
            _sport.ClockMinutesTens = datArray[1];
            _sport.ClockMinutesOnes = datArray[2];
            _sport.ClockSecondTens = datArray[4];
            _sport.ClockSecondOnes = datArray[5];
            _sport.ClockTenthsSecond = '0';

            _sport.PlayClockTens = datArray[38];
            _sport.PlayClockOnes = datArray[39];
            _sport.HomeScoreTens = datArray[26];
            _sport.HomeScoreOnes = datArray[27];
            _sport.GuestScoreTens = datArray[28];
            _sport.GuestScoreOnes = datArray[29];
            // Any non-blank character at 36 or 37 is turned into an arrow, so the output is only '
            // ', '<' or '>'.
            _sport.HomePossession = datArray[36] == ' ' ? ' ' : '<';
            _sport.GuestPossession = datArray[37] == ' ' ? ' ' : '>';
            _sport.HomeTimeouts = datArray[40];
            _sport.GuestTimeouts = datArray[41];
            _sport.Quarter = datArray[30];
            _sport.BallOnTens = datArray[31];
            _sport.BallOnOnes = datArray[32];
            _sport.Down = datArray[33];
            _sport.ToGoTens = datArray[34];
            _sport.ToGoOnes = datArray[35];
            return _sport;
        }
    }
}
