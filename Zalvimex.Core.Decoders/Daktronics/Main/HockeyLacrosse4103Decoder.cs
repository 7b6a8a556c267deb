/*
 * Decodes hockey or lacrosse scoreboard packets, with the sport chosen by the EventType passed to
 * the constructor and stamped on every result. Byte 0 selects the page, and packet[1] + 5 limits
 * which bytes are read. Page 1 records only the clock format and running state. The clock digits
 * arrive on page 0x0B and are laid out according to the ClockMode stored by the latest page 1, so
 * a page 1 must be decoded first for them to land in the right fields. Pages 0x0C and 0x0D carry
 * period, shots on goal and timeouts, and pages 0x17 and 0x19 fill the home and guest penalty
 * slots.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class HockeyLacrosse4103Decoder : DecoderBase<HockeyLacrosse>, IDecoder
    {
        private readonly EventType _eventType;

        public HockeyLacrosse4103Decoder(EventType eventType)
        {
            // The event type is fixed per instance, so one decoder reports a single sport.
            _eventType = eventType;
        }

        public Sport Decode(byte[] packet)
        {
            Sport.EventId = _eventType;

            var page = packet[0];
            // Most guards read packet[i] only when dataLength > i + 1. With packet[1] = 8,
            // dataLength is 13, so page 0x0B reads guest score tens at byte 11 but not guest score
            // ones at byte 12.
            var dataLength = packet[1] + 5;
            switch (page)
            {
                case 1:
                    if (dataLength > 9)
                    {
                        // A zero byte 8 selects '.' and anything else selects ':'. The stored
                        // value is used later by page 0x0B, not by this page.
                        Sport.ClockMode = packet[8] == 0 ? '.' : ':';
                    }

                    if (dataLength > 12)
                    {
                        // The mask leaves 0 or 0x40, so exactly one case runs: a clear bit gives
                        // running and a set bit gives stopped.
                        switch (packet[11] & 0x40)
                        {
                            case 0x00: // Running
                                Sport.InternalClockStatus = 'R';
                                break;
                            case 0x40: // Stopped
                                Sport.InternalClockStatus = 'S';
                                break;
                        }
                    }

                    break;
                // Score Bar
                case 0x0B:
                    // In '.' format, bytes 5 to 7 are seconds tens, seconds ones and tenths, and
                    // the minutes are forced to '0'. In ':' format, bytes 5 to 8 are minutes and
                    // seconds, and tenths is forced to '0'.
                    if (Sport.ClockMode == '.')
                    {
                        Sport.ClockMinutesTens = '0';
                        Sport.ClockMinutesOnes = '0';

                        if (dataLength > 6)
                        {
                            Sport.ClockSecondTens = DecoderCommon.Digit(packet[5]);
                        }

                        if (dataLength > 7)
                        {
                            Sport.ClockSecondOnes = DecoderCommon.Digit(packet[6]);
                        }

                        if (dataLength > 8)
                        {
                            Sport.ClockTenthsSecond = DecoderCommon.Digit(packet[7]);
                        }
                    }
                    else
                    {
                        if (dataLength > 6)
                        {
                            Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                        }

                        if (dataLength > 7)
                        {
                            Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                        }

                        if (dataLength > 8)
                        {
                            Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                        }

                        if (dataLength > 9)
                        {
                            Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                        }

                        Sport.ClockTenthsSecond = '0';
                    }

                    // Scores sit at bytes 9 to 12 in both clock formats, so their offsets do not
                    // shift with ClockMode.
                    if (dataLength > 10)
                    {
                        Sport.HomeScoreTens = DecoderCommon.Digit(packet[9]);
                    }

                    if (dataLength > 11)
                    {
                        Sport.HomeScoreOnes = DecoderCommon.Digit(packet[10]);
                    }

                    if (dataLength > 12)
                    {
                        Sport.GuestScoreTens = DecoderCommon.Digit(packet[11]);
                    }

                    if (dataLength > 13)
                    {
                        Sport.GuestScoreOnes = DecoderCommon.Digit(packet[12]);
                    }

                    break;
                case 0x0C:
                    // Period is at byte 20, so it is read only when packet[1] is at least 17.
                    if (dataLength > 21)
                    {
                        Sport.Period = DecoderCommon.Digit(packet[20]);
                    }

                    break;
                case 0x0D:
                    if (dataLength > 16)
                    {
                        // Home shots and timeouts take bytes 15 to 17, and guest shots and
                        // timeouts take bytes 18 to 20. The final guest timeout needs packet[1] >=
                        // 17.
                        Sport.HomeShotOnGoalTens = DecoderCommon.Digit(packet[15]);
                    }

                    if (dataLength > 17)
                    {
                        Sport.HomeShotOnGoalOnes = DecoderCommon.Digit(packet[16]);
                    }

                    if (dataLength > 18)
                    {
                        Sport.HomeTimeOut = DecoderCommon.Digit(packet[17]);
                    }

                    if (dataLength > 19)
                    {
                        Sport.GuestShotOnGoalTens = DecoderCommon.Digit(packet[18]);
                    }

                    if (dataLength > 20)
                    {
                        Sport.GuestShotOnGoalOnes = DecoderCommon.Digit(packet[19]);
                    }

                    if (dataLength > 21)
                    {
                        Sport.GuestTimeOut = DecoderCommon.Digit(packet[20]);
                    }
                    break;
                // Penalty Bar
                case 0x17:
                    if (dataLength > 6)
                    {
                        // Each penalty slot uses five bytes: player number tens and ones, then
                        // penalty clock minute ones, second tens and second ones. Slot 1 uses
                        // bytes 5 to 9, and slot 2 uses bytes 10 to 14.
                        Sport.HomePenaltyPlayer1Tens = DecoderCommon.Digit(packet[5]);
                    }

                    if (dataLength > 7)
                    {
                        Sport.HomePenaltyPlayer1Ones = DecoderCommon.Digit(packet[6]);
                    }
                    // The penalty clock has no minute tens byte, so that digit is blanked on every
                    // packet.
                    Sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
                    if (dataLength > 8)
                    {
                        Sport.HomePenaltyPlayer1ClockMinutesOnes = DecoderCommon.Digit(packet[7]);
                    }
                    if (dataLength > 9)
                    {
                        Sport.HomePenaltyPlayer1ClockSecondTens = DecoderCommon.Digit(packet[8]);
                    }

                    if (dataLength > 10)
                    {
                        Sport.HomePenaltyPlayer1ClockSecondOnes = DecoderCommon.Digit(packet[9]);
                    }

                    if (dataLength > 11)
                    {
                        Sport.HomePenaltyPlayer2Tens = DecoderCommon.Digit(packet[10]);
                    }

                    if (dataLength > 12)
                    {
                        Sport.HomePenaltyPlayer2Ones = DecoderCommon.Digit(packet[11]);
                    }
                    // Slot 2's minute tens is blanked for the same reason as slot 1's.
                    Sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
                    if (dataLength > 13)
                    {
                        Sport.HomePenaltyPlayer2ClockMinutesOnes = DecoderCommon.Digit(packet[12]);
                    }
                    if (dataLength > 14)
                    {
                        Sport.HomePenaltyPlayer2ClockSecondTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (dataLength > 15)
                    {
                        Sport.HomePenaltyPlayer2ClockSecondOnes = DecoderCommon.Digit(packet[14]);
                    }

                    // Only two slots are carried, so every field of slot 3 is cleared on each home
                    // penalty packet, wiping whatever it held before.
                    Sport.HomePenaltyPlayer3Tens = ' ';
                    Sport.HomePenaltyPlayer3Ones = ' ';
                    Sport.HomePenaltyPlayer3ClockMinutesTens = ' ';
                    Sport.HomePenaltyPlayer3ClockMinutesOnes = ' ';
                    Sport.HomePenaltyPlayer3ClockSecondTens = ' ';
                    Sport.HomePenaltyPlayer3ClockSecondOnes = ' ';

                    break;
                case 0x19:
                    if (dataLength > 6)
                    {
                        // The guest penalty bar uses the same five-byte layout as the home bar,
                        // filling guest slots 1 and 2 from bytes 5 to 14.
                        Sport.GuestPenaltyPlayer1Tens = DecoderCommon.Digit(packet[5]);
                    }

                    if (dataLength > 7)
                    {
                        Sport.GuestPenaltyPlayer1Ones = DecoderCommon.Digit(packet[6]);
                    }

                    // The guest penalty clock has no minute tens byte either, so it is always
                    // blank.
                    Sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                    if (dataLength > 8)
                    {
                        Sport.GuestPenaltyPlayer1ClockMinutesOnes = DecoderCommon.Digit(packet[7]);
                    }

                    if (dataLength > 9)
                    {
                        Sport.GuestPenaltyPlayer1ClockSecondTens = DecoderCommon.Digit(packet[8]);
                    }

                    if (dataLength > 10)
                    {
                        Sport.GuestPenaltyPlayer1ClockSecondOnes = DecoderCommon.Digit(packet[9]);
                    }

                    if (dataLength > 11)
                    {
                        Sport.GuestPenaltyPlayer2Tens = DecoderCommon.Digit(packet[10]);
                    }

                    if (dataLength > 12)
                    {
                        Sport.GuestPenaltyPlayer2Ones = DecoderCommon.Digit(packet[11]);
                    }
                    Sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                    if (dataLength > 13)
                    {
                        Sport.GuestPenaltyPlayer2ClockMinutesOnes = DecoderCommon.Digit(packet[12]);
                    }
                    if (dataLength > 14)
                    {
                        Sport.GuestPenaltyPlayer2ClockSecondTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (dataLength > 15)
                    {
                        Sport.GuestPenaltyPlayer2ClockSecondOnes = DecoderCommon.Digit(packet[14]);
                    }

                    // Guest slot 3 is cleared on every guest penalty packet, as with the home bar.
                    Sport.GuestPenaltyPlayer3Tens = ' ';
                    Sport.GuestPenaltyPlayer3Ones = ' ';
                    Sport.GuestPenaltyPlayer3ClockMinutesTens = ' ';
                    Sport.GuestPenaltyPlayer3ClockMinutesOnes = ' ';
                    Sport.GuestPenaltyPlayer3ClockSecondTens = ' ';
                    Sport.GuestPenaltyPlayer3ClockSecondOnes = ' ';

                    break;
            }

            // Sport is returned whether or not the page matched; an unknown page changes only
            // EventId.
            return Sport;
        }
    }
}
