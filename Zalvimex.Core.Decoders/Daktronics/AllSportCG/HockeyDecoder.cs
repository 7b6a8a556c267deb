using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    /// <summary>
    /// Decodes an AllSportCG hockey packet into one reused HockeyLacrosse object. Unlike the
    /// basketball and football decoders, it converts each byte with Ascii as it reads it and does
    /// not build an array. It reads the clock, scores, timeouts, shots on goal, period and four
    /// penalty slots, two per team, from indexes up to 48. No length check is made. EventId is
    /// always set to Hockey.
    /// </summary>
    public class HockeyDecoder : DecoderCommon, IDecoder
    {
        private readonly HockeyLacrosse _sport;

        public HockeyDecoder()
        {
            _sport = new HockeyLacrosse();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Hockey;

            // A '.' at index 6 means seconds.tenths: minutes are "00", seconds come from 4-5 and
            // tenths from 7. Otherwise minutes come from 1-2, seconds from 4-5, and tenths are
            // '0'.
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

            _sport.HomeScoreTens = Ascii(packet[9]);
            _sport.HomeScoreOnes = Ascii(packet[10]);
            _sport.GuestScoreTens = Ascii(packet[11]);
            _sport.GuestScoreOnes = Ascii(packet[12]);
            _sport.HomeTimeOut = Ascii(packet[13]);
            _sport.GuestTimeOut = Ascii(packet[14]);
            // Period is read from 19, after the shot fields at 15-18. Index 20 is not read.
            _sport.Period = Ascii(packet[19]);
            _sport.HomeShotOnGoalTens = Ascii(packet[15]);
            _sport.HomeShotOnGoalOnes = Ascii(packet[16]);
            _sport.GuestShotOnGoalTens = Ascii(packet[17]);
            _sport.GuestShotOnGoalOnes = Ascii(packet[18]);
            // Each penalty slot takes 7 bytes: player tens and ones, clock minutes tens and ones,
            // one unread byte, then seconds tens and ones. The home slots start at 21 and 28 and
            // the guest slots at 35 and 42, so bytes 25, 32, 39 and 46 are skipped.
            _sport.HomePenaltyPlayer1Tens = Ascii(packet[21]);
            _sport.HomePenaltyPlayer1Ones = Ascii(packet[22]);
            _sport.HomePenaltyPlayer1ClockMinutesTens = Ascii(packet[23]);
            _sport.HomePenaltyPlayer1ClockMinutesOnes = Ascii(packet[24]);
            _sport.HomePenaltyPlayer1ClockSecondTens = Ascii(packet[26]);
            _sport.HomePenaltyPlayer1ClockSecondOnes = Ascii(packet[27]);
            _sport.HomePenaltyPlayer2Tens = Ascii(packet[28]);
            _sport.HomePenaltyPlayer2Ones = Ascii(packet[29]);
            _sport.HomePenaltyPlayer2ClockMinutesTens = Ascii(packet[30]);
            _sport.HomePenaltyPlayer2ClockMinutesOnes = Ascii(packet[31]);
            _sport.HomePenaltyPlayer2ClockSecondTens = Ascii(packet[33]);
            _sport.HomePenaltyPlayer2ClockSecondOnes = Ascii(packet[34]);
            _sport.GuestPenaltyPlayer1Tens = Ascii(packet[35]);
            _sport.GuestPenaltyPlayer1Ones = Ascii(packet[36]);
            _sport.GuestPenaltyPlayer1ClockMinutesTens = Ascii(packet[37]);
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = Ascii(packet[38]);
            _sport.GuestPenaltyPlayer1ClockSecondTens = Ascii(packet[40]);
            _sport.GuestPenaltyPlayer1ClockSecondOnes = Ascii(packet[41]);
            _sport.GuestPenaltyPlayer2Tens = Ascii(packet[42]);
            _sport.GuestPenaltyPlayer2Ones = Ascii(packet[43]);
            _sport.GuestPenaltyPlayer2ClockMinutesTens = Ascii(packet[44]);
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = Ascii(packet[45]);
            _sport.GuestPenaltyPlayer2ClockSecondTens = Ascii(packet[47]);
            _sport.GuestPenaltyPlayer2ClockSecondOnes = Ascii(packet[48]);
            return _sport;
        }
    }
}
