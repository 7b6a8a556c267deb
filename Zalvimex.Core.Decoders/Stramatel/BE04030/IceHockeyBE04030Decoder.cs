/*
 * Decodes one BE04030 ice hockey frame into the shared Sport object, with byte 1 choosing what to
 * update: the home name, the guest name, or the main block of clock, score, period, timeouts,
 * horn, clock status and penalties. Only the fields of the chosen frame type are written, so
 * values from earlier frames stay until overwritten.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Stramatel.Shared;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.BE04030
{
    internal class IceHockeyBE04030Decoder : HockeyBaseDecoder
    {
        public override Sport Decode(byte[] packet)
        {
            var mLogo = packet[1];

            // Any other value of byte 1 changes nothing, and the Sport is returned as it stands.
            switch (mLogo)
            {
                case 119:
                    // Names here are read from offset 7, where the Main Stramatel decoders use 6.
                    SetHomeName(packet, 7);
                    break;
                case 98:
                    SetGuestName(packet, 7);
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
            // Each digit is its own byte: home tens and ones at 9 and 10, guest at 12 and 13, so
            // byte 11 is not read.
            _sport.HomeScoreTens = DecoderCommon.Ascii(packet[9]);
            _sport.HomeScoreOnes = DecoderCommon.Ascii(packet[10]);
            _sport.GuestScoreTens = DecoderCommon.Ascii(packet[12]);
            _sport.GuestScoreOnes = DecoderCommon.Ascii(packet[13]);
            _sport.Period = DecoderCommon.Ascii(packet[14]);
            _sport.HomeTimeOut = DecoderCommon.Ascii(packet[17]);
            _sport.GuestTimeOut = DecoderCommon.Ascii(packet[18]);
            SetHorn(packet);
            // Clock status is read with 49 here, while the 54-byte Main frames use 48.
            SetClockStatus(packet, 49);
            SetPenalties(packet);
        }

        private void SetPenalties(byte[] packet)
        {
            // Minutes tens come from bytes 29, 30, 43 and 44, apart from the runs holding minutes
            // ones and seconds (22 to 24, 26 to 28, 36 to 38, 40 to 42); bytes 25 and 39 are not
            // read.
            _sport.HomePenaltyPlayer1ClockMinutesTens = DecoderCommon.Ascii(packet[29]);
            _sport.HomePenaltyPlayer1ClockMinutesOnes = DecoderCommon.Ascii(packet[22]);
            _sport.HomePenaltyPlayer1ClockSecondTens = DecoderCommon.Ascii(packet[23]);
            _sport.HomePenaltyPlayer1ClockSecondOnes = DecoderCommon.Ascii(packet[24]);
            _sport.HomePenaltyPlayer2ClockMinutesTens = DecoderCommon.Ascii(packet[30]);
            _sport.HomePenaltyPlayer2ClockMinutesOnes = DecoderCommon.Ascii(packet[26]);
            _sport.HomePenaltyPlayer2ClockSecondTens = DecoderCommon.Ascii(packet[27]);
            _sport.HomePenaltyPlayer2ClockSecondOnes = DecoderCommon.Ascii(packet[28]);
            _sport.GuestPenaltyPlayer1ClockMinutesTens = DecoderCommon.Ascii(packet[43]);
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = DecoderCommon.Ascii(packet[36]);
            _sport.GuestPenaltyPlayer1ClockSecondTens = DecoderCommon.Ascii(packet[37]);
            _sport.GuestPenaltyPlayer1ClockSecondOnes = DecoderCommon.Ascii(packet[38]);
            _sport.GuestPenaltyPlayer2ClockMinutesTens = DecoderCommon.Ascii(packet[44]);
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = DecoderCommon.Ascii(packet[40]);
            _sport.GuestPenaltyPlayer2ClockSecondTens = DecoderCommon.Ascii(packet[41]);
            _sport.GuestPenaltyPlayer2ClockSecondOnes = DecoderCommon.Ascii(packet[42]);
        }
    }
}
