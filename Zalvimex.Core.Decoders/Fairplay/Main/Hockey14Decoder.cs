/*
 * Decodes Fairplay hockey frames into one HockeyLacrosse object that is kept and updated across
 * calls. Byte 1 picks the frame type. Type 129 carries the game clock, scores, shots on goal,
 * penalties and period, while type 193 carries only the shot clock. Other types, and frames too
 * short for their fields, leave the object unchanged apart from EventId, so values from earlier
 * frames persist.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Hockey14Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// The same instance is returned on every call, so callers see it change whenever a later
        /// frame is decoded.
        /// </summary>
        private readonly HockeyLacrosse _sport;

        public Hockey14Decoder()
        {
            _sport = new HockeyLacrosse();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = Utilities.EventType.Hockey;

            switch (packet[1])
            {
                case 129:
                    // The highest byte read in this branch is index 32, so 33 bytes are needed.
                    if (packet.Length < 33)
                        break;
                    // A blank ones digit in byte 5 switches the clock to the seconds-and-tenths
                    // form.
                    if ((Char)Bcd(packet[5], 0) != ' ')
                    {
                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = Bcd(packet[4], 1);
                        _sport.ClockMinutesOnes = Bcd(packet[4], 0);
                        _sport.ClockSecondTens = Bcd(packet[5], 1);
                        _sport.ClockSecondOnes = (Char)Bcd(packet[5], 0);
                        _sport.ClockTenthsSecond = '0';
                    }
                    else
                    {
                        // Under a minute, byte 4 holds the seconds, the tens digit of byte 5 holds
                        // the tenths, and the minutes show as 00.
                        _sport.ClockMode = '.';
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Bcd(packet[4], 1);
                        _sport.ClockSecondOnes = Bcd(packet[4], 0);
                        _sport.ClockTenthsSecond = Bcd(packet[5], 1);
                    }
                    _sport.HomeScoreTens = Bcd(packet[6], 1);
                    _sport.HomeScoreOnes = Bcd(packet[6], 0);
                    _sport.GuestScoreTens = Bcd(packet[7], 1);
                    _sport.GuestScoreOnes = Bcd(packet[7], 0);
                    _sport.HomeShotOnGoalTens = Bcd(packet[12], 1);
                    _sport.HomeShotOnGoalOnes = Bcd(packet[12], 0);
                    _sport.GuestShotOnGoalTens = Bcd(packet[13], 1);
                    _sport.GuestShotOnGoalOnes = Bcd(packet[13], 0);
                    _sport.HomePenaltyPlayer1Tens = Bcd(packet[23], 1);
                    _sport.HomePenaltyPlayer1Ones = Bcd(packet[23], 0);
                    // Each penalty has a single minute digit, with the tens position blanked. Byte
                    // 20 carries the minute digits of both home penalties: index 1 is player 1 and
                    // index 0 is player 2. Bytes 21 and 22 hold their seconds.
                    _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
                    _sport.HomePenaltyPlayer1ClockMinutesOnes = Bcd(packet[20], 1);
                    _sport.HomePenaltyPlayer1ClockSecondTens = Bcd(packet[21], 1);
                    _sport.HomePenaltyPlayer1ClockSecondOnes = Bcd(packet[21], 0);
                    _sport.HomePenaltyPlayer2Tens = Bcd(packet[24], 1);
                    _sport.HomePenaltyPlayer2Ones = Bcd(packet[24], 0);
                    _sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
                    _sport.HomePenaltyPlayer2ClockMinutesOnes = Bcd(packet[20], 0);
                    _sport.HomePenaltyPlayer2ClockSecondTens = Bcd(packet[22], 1);
                    _sport.HomePenaltyPlayer2ClockSecondOnes = Bcd(packet[22], 0);
                    _sport.GuestPenaltyPlayer1Tens = Bcd(packet[31], 1);
                    _sport.GuestPenaltyPlayer1Ones = Bcd(packet[31], 0);
                    // Guest penalties follow the home layout. Byte 28 splits the two minute
                    // digits, bytes 29 and 30 hold the seconds, and bytes 31 and 32 hold the
                    // player numbers.
                    _sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                    _sport.GuestPenaltyPlayer1ClockMinutesOnes = Bcd(packet[28], 1);
                    _sport.GuestPenaltyPlayer1ClockSecondTens = Bcd(packet[29], 1);
                    _sport.GuestPenaltyPlayer1ClockSecondOnes = Bcd(packet[29], 0);
                    _sport.GuestPenaltyPlayer2Tens = Bcd(packet[32], 1);
                    _sport.GuestPenaltyPlayer2Ones = Bcd(packet[32], 0);
                    _sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                    _sport.GuestPenaltyPlayer2ClockMinutesOnes = Bcd(packet[28], 0);
                    _sport.GuestPenaltyPlayer2ClockSecondTens = Bcd(packet[30], 1);
                    _sport.GuestPenaltyPlayer2ClockSecondOnes = Bcd(packet[30], 0);
                    _sport.Period = Bcd(packet[8], 0);
                    break;
                case 193:
                    if (packet.Length < 8)
                        break;
                    // Shot clock frames set no other field, so the main clock and the scores keep
                    // their last decoded values.
                    _sport.ShotClockTens = Bcd(packet[7], 1);
                    _sport.ShotClockOnes = Bcd(packet[7], 0);
                    break;
            }
            return _sport;
        }
    }
}
