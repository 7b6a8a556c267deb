/*
 * Decodes Main Stramatel ice hockey frames into the shared Sport object, with byte 1 choosing the
 * shot clocks (55 or 56), a team name read from offset 6, or the main block (147). Only the fields
 * of the chosen frame type are written.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    internal class IceHockeyDecoder : Shared.HockeyBaseDecoder
    {
        public override Sport Decode(byte[] packet)
        {
            var mLogo = packet[1];

            switch (mLogo)
            {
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
                case 147:
                    SetIceHockeyMainProperties(packet);
                    break;
            }

            return _sport;
        }

        private void SetIceHockeyMainProperties(byte[] packet)
        {
            SetClock(packet);
            // This layout is tighter than the hockey one: score digits at 8 to 11 and period at
            // 12, with no timeout fields set.
            _sport.HomeScoreTens = DecoderCommon.Ascii(packet[8]);
            _sport.HomeScoreOnes = DecoderCommon.Ascii(packet[9]);
            _sport.GuestScoreTens = DecoderCommon.Ascii(packet[10]);
            _sport.GuestScoreOnes = DecoderCommon.Ascii(packet[11]);
            _sport.Period = DecoderCommon.Ascii(packet[12]);
            SetHorn(packet);
            SetClockStatus(packet, 48);
            SetIceHockeyPenalties(packet);
        }

        private void SetIceHockeyPenalties(byte[] packet)
        {
            // Only the first home penalty slot is filled, from bytes 16 to 18; its minutes tens is
            // a space, and the other penalty fields keep their earlier values.
            _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer1ClockMinutesOnes = DecoderCommon.Ascii(packet[16]);
            _sport.HomePenaltyPlayer1ClockSecondTens = DecoderCommon.Ascii(packet[17]);
            _sport.HomePenaltyPlayer1ClockSecondOnes = DecoderCommon.Ascii(packet[18]);
        }
    }
}
