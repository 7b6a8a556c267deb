/*
 * Extracts hockey or lacrosse state from one scoreboard text image, with the event type fixed at
 * construction so one class serves both sports. Decode fills a single HockeyLacrosse object it
 * owns: names via the DecoderCommon helpers, the clock in one of two layouts, then shot clock,
 * two-digit scores, timeout fields, shots on goal, period, horn and three penalty slots per team.
 * Player pop-ups are always set to a single space rather than read from the image. The same object
 * is returned on every call and is overwritten each time.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal class HockeyLacrossePublicDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused across calls. Nothing is cleared between packets; each field is overwritten from
        /// the new image.
        /// </summary>
        private readonly HockeyLacrosse _sport;
        private readonly EventType _eventType;

        public HockeyLacrossePublicDecoder(EventType eventType)
        {
            _sport = new HockeyLacrosse();
            _eventType = eventType;
        }

        public Sport Decode(byte[] packet)
        {
            char[] data = Util.Bytes2Chars(packet);
            _sport.EventId = _eventType;
            SetHomeName(_sport, data, p => p, 47);
            SetVisitorName(_sport, data, p => p, 67);
            // A space at offset 27 yields 'R', anything else 'S'.
            if (data[27] == ' ')
            {
                _sport.InternalClockStatus = 'R';
            }
            else
            {
                _sport.InternalClockStatus = 'S';
            }
            _sport.ClockMode = data[2];
            // With '.' at offset 2 the clock reads as seconds and tenths, so "09.5" gives
            // '0','0','0','9','5'. Otherwise it reads minutes and seconds from offsets 0, 1, 3 and
            // 4, with tenths set to '0'.
            if (_sport.ClockMode == '.')
            {
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = data[0];
                _sport.ClockSecondOnes = data[1];
                _sport.ClockTenthsSecond = data[3];
            }
            else
            {
                _sport.ClockMinutesTens = data[0];
                _sport.ClockMinutesOnes = data[1];
                _sport.ClockSecondTens = data[3];
                _sport.ClockSecondOnes = data[4];
                _sport.ClockTenthsSecond = '0';
            }
            _sport.ShotClockTens = data[203];
            _sport.ShotClockOnes = data[204];
            _sport.HomeScoreTens = data[109];
            _sport.HomeScoreOnes = data[110];
            _sport.GuestScoreTens = data[113];
            _sport.GuestScoreOnes = data[114];
            _sport.HomeTimeOut = data[131];
            _sport.GuestTimeOut = data[136];
            _sport.HomeFullTimeoutsRemaining = data[116];
            _sport.GuestFullTimeoutsRemaining = data[124];
            _sport.HomePartialTimeoutsRemaining = data[118];
            _sport.GuestPartialTimeoutsRemaining = data[126];
            _sport.HomePlayerPopUp = " ";
            _sport.GuestPlayerPopUp = " ";
            _sport.HomeShotOnGoalTens = data[422];
            _sport.HomeShotOnGoalOnes = data[423];
            _sport.GuestShotOnGoalTens = data[468];
            _sport.GuestShotOnGoalOnes = data[469];
            _sport.Period = data[142];
            // Char.ToLower('H') is 'h', so only a lowercase h at offset 28 turns the horn on as
            // 'H'. An uppercase 'H' or any other character leaves it as a space.
            if (data[28] == Char.ToLower('H'))
            {
                _sport.Horn = 'H';
            }
            else
            {
                _sport.Horn = ' ';
            }
            // Penalty slots are ten characters apart, and home slot k starts at 215 + 10k. The
            // player number is at the start and the next offset, clock minutes at +2 and +3, and
            // seconds at +5 and +6, skipping +4. Slot 1 thus uses 225, 226, 227, 228, 230 and 231.
            _sport.HomePenaltyPlayer1Tens = data[225];
            _sport.HomePenaltyPlayer1Ones = data[226];
            _sport.HomePenaltyPlayer1ClockMinutesTens = data[227];
            _sport.HomePenaltyPlayer1ClockMinutesOnes = data[228];
            _sport.HomePenaltyPlayer1ClockSecondTens = data[230];
            _sport.HomePenaltyPlayer1ClockSecondOnes = data[231];
            _sport.HomePenaltyPlayer2Tens = data[235];
            _sport.HomePenaltyPlayer2Ones = data[236];
            _sport.HomePenaltyPlayer2ClockMinutesTens = data[237];
            _sport.HomePenaltyPlayer2ClockMinutesOnes = data[238];
            _sport.HomePenaltyPlayer2ClockSecondTens = data[240];
            _sport.HomePenaltyPlayer2ClockSecondOnes = data[241];
            _sport.HomePenaltyPlayer3Tens = data[245];
            _sport.HomePenaltyPlayer3Ones = data[246];
            _sport.HomePenaltyPlayer3ClockMinutesTens = data[247];
            _sport.HomePenaltyPlayer3ClockMinutesOnes = data[248];
            _sport.HomePenaltyPlayer3ClockSecondTens = data[250];
            _sport.HomePenaltyPlayer3ClockSecondOnes = data[251];

            // Guest slots use the same layout from 275 + 10k, so slot 3 covers 305 through 311,
            // the last offsets read here.
            _sport.GuestPenaltyPlayer1Tens = data[285];
            _sport.GuestPenaltyPlayer1Ones = data[286];
            _sport.GuestPenaltyPlayer1ClockMinutesTens = data[287];
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = data[288];
            _sport.GuestPenaltyPlayer1ClockSecondTens = data[290];
            _sport.GuestPenaltyPlayer1ClockSecondOnes = data[291];
            _sport.GuestPenaltyPlayer2Tens = data[295];
            _sport.GuestPenaltyPlayer2Ones = data[296];
            _sport.GuestPenaltyPlayer2ClockMinutesTens = data[297];
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = data[298];
            _sport.GuestPenaltyPlayer2ClockSecondTens = data[300];
            _sport.GuestPenaltyPlayer2ClockSecondOnes = data[301];
            _sport.GuestPenaltyPlayer3Tens = data[305];
            _sport.GuestPenaltyPlayer3Ones = data[306];
            _sport.GuestPenaltyPlayer3ClockMinutesTens = data[307];
            _sport.GuestPenaltyPlayer3ClockMinutesOnes = data[308];
            _sport.GuestPenaltyPlayer3ClockSecondTens = data[310];
            _sport.GuestPenaltyPlayer3ClockSecondOnes = data[311];

            return _sport;
        }
    }
}
