/*
 * Decodes Main Stramatel hockey frames into the shared Sport object, with byte 1 choosing the main
 * scoreboard block, the shot clocks, or a team name read from offset 6. Each frame type writes
 * only its own fields, so values from earlier frames stay until overwritten. The main block fills
 * three penalty slots per team, each with a single minutes digit.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    internal class HockeyDecoder : Shared.HockeyBaseDecoder
    {
        public override Sport Decode(byte[] packet)
        {
            var mLogo = packet[1];

            // Any other value of byte 1 leaves Sport unchanged; 55 and 56 go to the same shot
            // clock handler.
            switch (mLogo)
            {
                case 53:
                    SetHockeyMainProperties(packet);
                    break;
                case 55:
                case 56:
                    SetShotclocks(packet);
                    break;
                case 119:
                    SetHomeName(packet, 6);
                    break;
                case 98:
                    SetGuestName(packet, 6);
                    break;
            }

            return _sport;
        }
        private void SetHockeyMainProperties(byte[] packet)
        {
            SetClock(packet);
            // Score digits at 9, 10, 12 and 13, period at 14 and timeouts at 17 and 18 match the
            // BE04030 ice hockey layout, but clock status is read with 48.
            _sport.HomeScoreTens = DecoderCommon.Ascii(packet[9]);
            _sport.HomeScoreOnes = DecoderCommon.Ascii(packet[10]);
            _sport.GuestScoreTens = DecoderCommon.Ascii(packet[12]);
            _sport.GuestScoreOnes = DecoderCommon.Ascii(packet[13]);
            _sport.Period = DecoderCommon.Ascii(packet[14]);
            _sport.HomeTimeOut = DecoderCommon.Ascii(packet[17]);
            _sport.GuestTimeOut = DecoderCommon.Ascii(packet[18]);
            SetHorn(packet);
            SetClockStatus(packet, 48);
            SetHockeyPenalties(packet);
        }

        private void SetHockeyPenalties(byte[] packet)
        {
            // Minutes tens is set to a space because the frame carries one minutes digit per slot;
            // each slot reads minutes ones, second tens and second ones from three consecutive
            // bytes, so home player 2 uses 25, 26 and 27.
            _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer1ClockMinutesOnes = DecoderCommon.Ascii(packet[22]);
            _sport.HomePenaltyPlayer1ClockSecondTens = DecoderCommon.Ascii(packet[23]);
            _sport.HomePenaltyPlayer1ClockSecondOnes = DecoderCommon.Ascii(packet[24]);
            _sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer2ClockMinutesOnes = DecoderCommon.Ascii(packet[25]);
            _sport.HomePenaltyPlayer2ClockSecondTens = DecoderCommon.Ascii(packet[26]);
            _sport.HomePenaltyPlayer2ClockSecondOnes = DecoderCommon.Ascii(packet[27]);
            _sport.HomePenaltyPlayer3ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer3ClockMinutesOnes = DecoderCommon.Ascii(packet[28]);
            _sport.HomePenaltyPlayer3ClockSecondTens = DecoderCommon.Ascii(packet[29]);
            _sport.HomePenaltyPlayer3ClockSecondOnes = DecoderCommon.Ascii(packet[30]);
            _sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
            // Guest slots run from byte 35 to 43, so bytes 31 to 34 are not read.
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = DecoderCommon.Ascii(packet[35]);
            _sport.GuestPenaltyPlayer1ClockSecondTens = DecoderCommon.Ascii(packet[36]);
            _sport.GuestPenaltyPlayer1ClockSecondOnes = DecoderCommon.Ascii(packet[37]);
            _sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = DecoderCommon.Ascii(packet[38]);
            _sport.GuestPenaltyPlayer2ClockSecondTens = DecoderCommon.Ascii(packet[39]);
            _sport.GuestPenaltyPlayer2ClockSecondOnes = DecoderCommon.Ascii(packet[40]);
            _sport.GuestPenaltyPlayer3ClockMinutesTens = ' ';
            _sport.GuestPenaltyPlayer3ClockMinutesOnes = DecoderCommon.Ascii(packet[41]);
            _sport.GuestPenaltyPlayer3ClockSecondTens = DecoderCommon.Ascii(packet[42]);
            _sport.GuestPenaltyPlayer3ClockSecondOnes = DecoderCommon.Ascii(packet[43]);
        }
    }
}
