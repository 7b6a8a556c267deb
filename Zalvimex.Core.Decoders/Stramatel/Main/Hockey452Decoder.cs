/*
 * Decodes Stramatel hockey packets, using the type code in byte 1 to pick a parser. Every parser
 * writes into the single HockeyLacrosse object held by the base class, and each call returns that
 * object. The main packet fills the clock, scores, period, timeouts, horn, clock run state and six
 * penalty clocks. Two other codes update only the shot clock, and two more set a team name once.
 * Fields keep their values between calls, so the returned object holds the latest value seen for
 * each field across all packet types.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Stramatel.Shared;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    internal class Hockey452Decoder : HockeyBaseDecoder
    {
        public override Contracts.Sport Decode(byte[] packet)
        {
            // Any code not listed here falls through, and the object is returned unchanged.
            switch (packet[1])
            {
                case 0x35:
                    // This packet is read at offsets up to 51, so it must be at least 52 bytes
                    // long or indexing throws.
                    SetHockeyMainProperties(packet);
                    break;
                case 0x37:
                case 0x38:
                    //shotclocks
                    SetShotclocks(packet);
                    break;
                case 0x77:
                    // Eight bytes are copied starting at index 6, so a name packet needs at least
                    // 14 bytes.
                    SetHomeName(packet, 6);
                    break;
                case 0x62:
                    SetGuestName(packet, 6);
                    break;
            }

            return _sport;
        }

        private void SetHockeyMainProperties(byte[] packet)
        {
            SetClock(packet);

            _sport.HomeScoreTens = Ascii(packet[9]);
            _sport.HomeScoreOnes = Ascii(packet[10]);
            _sport.GuestScoreTens = Ascii(packet[12]);
            _sport.GuestScoreOnes = Ascii(packet[13]);
            _sport.Period = Ascii(packet[14]);
            _sport.HomeTimeOut = Ascii(packet[17]);
            _sport.GuestTimeOut = Ascii(packet[18]);

            SetHorn(packet);
            // Byte 20 equal to 0x30 marks the clock as running ('R'); any other value gives 'S'.
            SetClockStatus(packet, 0x30);


            SetPenalties(packet);

        }

        private void SetPenalties(byte[] packet)
        {
            // Each penalty clock takes three bytes, and each one starts five bytes after the last
            // (24-26, 29-31, up to 49-51). Only single-digit minutes are carried, so the minutes
            // tens are always blank. Example: home player 2 reads minutes from byte 29 and seconds
            // from bytes 30 and 31.
            _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer1ClockMinutesOnes = Ascii(packet[24]);
            _sport.HomePenaltyPlayer1ClockSecondTens = Ascii(packet[25]);
            _sport.HomePenaltyPlayer1ClockSecondOnes = Ascii(packet[26]);
            _sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer2ClockMinutesOnes = Ascii(packet[29]);
            _sport.HomePenaltyPlayer2ClockSecondTens = Ascii(packet[30]);
            _sport.HomePenaltyPlayer2ClockSecondOnes = Ascii(packet[31]);
            _sport.HomePenaltyPlayer3ClockMinutesTens = ' ';
            _sport.HomePenaltyPlayer3ClockMinutesOnes = Ascii(packet[34]);
            _sport.HomePenaltyPlayer3ClockSecondTens = Ascii(packet[35]);
            _sport.HomePenaltyPlayer3ClockSecondOnes = Ascii(packet[36]);
            _sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = Ascii(packet[39]);
            _sport.GuestPenaltyPlayer1ClockSecondTens = Ascii(packet[40]);
            _sport.GuestPenaltyPlayer1ClockSecondOnes = Ascii(packet[41]);
            _sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = Ascii(packet[44]);
            _sport.GuestPenaltyPlayer2ClockSecondTens = Ascii(packet[45]);
            _sport.GuestPenaltyPlayer2ClockSecondOnes = Ascii(packet[46]);
            _sport.GuestPenaltyPlayer3ClockMinutesTens = ' ';
            _sport.GuestPenaltyPlayer3ClockMinutesOnes = Ascii(packet[49]);
            _sport.GuestPenaltyPlayer3ClockSecondTens = Ascii(packet[50]);
            _sport.GuestPenaltyPlayer3ClockSecondOnes = Ascii(packet[51]);
        }
    }
}
