/*
 * Turns one packet into a Volleyball scoreboard state by reading characters at fixed byte offsets.
 * The constructor creates a single Volleyball object that Decode refills and returns on every
 * call. Each result is therefore the same instance, and a later Decode overwrites what an earlier
 * caller still holds.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    public class VolleyBallDecoder : DecoderCommon, IDecoder
    {
       readonly Zalvimex.Core.Decoders.Contracts.Volleyball _sport;
        public VolleyBallDecoder()
        {
            _sport = new Zalvimex.Core.Decoders.Contracts.Volleyball();
        }
        /// <summary>
        /// Reads offsets up to 35, so the packet needs at least 36 bytes or indexing throws
        /// IndexOutOfRangeException; a null packet throws too. Byte 3 is never read.
        /// </summary>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;

            // A '.' at offset 6 selects the seconds-and-tenths layout: minutes become '0' and
            // tenths come from offset 7. Otherwise minutes come from offsets 1 and 2, and tenths
            // are forced to '0'.
            if (Ascii(packet[6]) == '.')
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Ascii(packet[4]);
                _sport.ClockSecondOnes = Ascii(packet[5]);
                _sport.ClockTenthsSecond = Ascii(packet[7]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Ascii(packet[1]);
                _sport.ClockMinutesOnes = Ascii(packet[2]);
                _sport.ClockSecondTens = Ascii(packet[4]);
                _sport.ClockSecondOnes = Ascii(packet[5]);
                _sport.ClockTenthsSecond = '0';
            }

            // Only an 's' at offset 8 gives 'S'; every other byte, including a blank, gives 'R'.
            _sport.InternalClockStatus = Ascii(packet[8]) == 's' ? 'S' : 'R';
            _sport.HomeGamesWon = Ascii(packet[17]);
            _sport.HomeScoreTens = Ascii(packet[9]);
            _sport.HomeScoreOnes = Ascii(packet[10]);
            _sport.GuestGamesWon = Ascii(packet[18]);
            _sport.GuestScoreTens = Ascii(packet[11]);
            _sport.GuestScoreOnes = Ascii(packet[12]);
            _sport.HomeTimeout = Ascii(packet[13]);
            _sport.GuestTimeout = Ascii(packet[14]);
            _sport.Set = Ascii(packet[20]);
            _sport.Game = Ascii(packet[19]);
            _sport.HomeServe = Ascii(packet[15]);
            _sport.GuestServe = Ascii(packet[16]);
            _sport.HomeScoreGame1 = $"{Ascii(packet[20])}{Ascii(packet[21])}";
            _sport.HomeScoreGame2 = $"{Ascii(packet[22])}{Ascii(packet[23])}";
            _sport.HomeScoreGame3 = $"{Ascii(packet[24])}{Ascii(packet[25])}";
            _sport.HomeScoreGame4 = $"{Ascii(packet[26])}{Ascii(packet[27])}";
            _sport.GuestScoreGame1 = $"{Ascii(packet[28])}{Ascii(packet[29])}";
            _sport.GuestScoreGame2 = $"{Ascii(packet[30])}{Ascii(packet[31])}";
            _sport.GuestScoreGame3 = $"{Ascii(packet[32])}{Ascii(packet[33])}";
            _sport.GuestScoreGame4 = $"{Ascii(packet[34])}{Ascii(packet[35])}";

            return _sport;
        }

    }
}
