/*
 * Applies one two-byte Electromech message to a persistent HockeyLacrosse snapshot held by the
 * base class. The base class splits the packet into an address, a flag and a value. The address
 * picks which fields the value updates, mostly as two BCD digits, with Bcd index 1 feeding the
 * tens field and index 0 the ones field. The event type comes from the constructor, so one class
 * serves whichever event the caller passes. Unlisted addresses change nothing except EventId.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Electromech.Main
{
    public class LxHockeyLacrosseDecoder : ElectromechDecoderBase<HockeyLacrosse>, IDecoder
    {
        private readonly EventType _eventType;

        public LxHockeyLacrosseDecoder(EventType eventType)
        {
            _eventType = eventType;
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = _eventType;

            var addressByte = GetAddressByte(packet);
            var flagByte = GetFlagByte(packet);
            var byteToDecode = GetValueToDecode(packet);
            // Addresses are not grouped by meaning: guest penalties use 0–2 and 12–14, while home
            // penalties use 8–10, 26, 27, 3, 11 and 15.
            switch (addressByte)
            {
                case 0:
                    SportType.GuestPenaltyPlayer1Tens = Bcd(byteToDecode, 1);
                    SportType.GuestPenaltyPlayer1Ones = Bcd(byteToDecode, 0);
                    break;
                case 1:
                    SportType.GuestPenaltyPlayer1ClockSecondTens = Bcd(byteToDecode, 1);
                    SportType.GuestPenaltyPlayer1ClockSecondOnes = Bcd(byteToDecode, 0);
                    break;
                case 2:
                    // Only a single minutes digit is sent for this penalty clock, so the tens
                    // place is left blank.
                    SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                    SportType.GuestPenaltyPlayer1ClockMinutesOnes = Digit(byteToDecode);
                    break;
                case 12:
                    SportType.GuestPenaltyPlayer2Tens = Bcd(byteToDecode, 1);
                    SportType.GuestPenaltyPlayer2Ones = Bcd(byteToDecode, 0);
                    break;
                case 13:
                    SportType.GuestPenaltyPlayer2ClockSecondTens = Bcd(byteToDecode, 1);
                    SportType.GuestPenaltyPlayer2ClockSecondOnes = Bcd(byteToDecode, 0);
                    break;
                case 14:
                    SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                    SportType.GuestPenaltyPlayer2ClockMinutesOnes = Digit(byteToDecode);
                    break;
                case 8:
                    SportType.HomePenaltyPlayer1Tens = Bcd(byteToDecode, 1);
                    SportType.HomePenaltyPlayer1Ones = Bcd(byteToDecode, 0);
                    break;
                case 9:
                    SportType.HomePenaltyPlayer1ClockSecondTens = Bcd(byteToDecode, 1);
                    SportType.HomePenaltyPlayer1ClockSecondOnes = Bcd(byteToDecode, 0);
                    break;
                case 10:
                    // Unlike the other penalty clocks, this one carries both minute digits in one
                    // value.
                    SportType.HomePenaltyPlayer1ClockMinutesTens = Bcd(byteToDecode, 1);
                    SportType.HomePenaltyPlayer1ClockMinutesOnes = Bcd(byteToDecode, 0);
                    break;
                case 26:
                    // Only the low seven bits reach Digit; address 27 does the same.
                    SportType.HomePenaltyPlayer2Tens = Digit((byte)(byteToDecode & 0x7F));
                    break;
                case 27:
                    SportType.HomePenaltyPlayer2Ones = Digit((byte)(byteToDecode & 0x7F));
                    break;
                case 3:
                    // The second home penalty clock arrives one digit per address: 3 for seconds
                    // tens, 11 for seconds ones and 15 for minutes.
                    SportType.HomePenaltyPlayer2ClockSecondTens = Digit(byteToDecode);
                    break;
                case 11:
                    SportType.HomePenaltyPlayer2ClockSecondOnes = Digit(byteToDecode);
                    break;
                case 15:
                    SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
                    SportType.HomePenaltyPlayer2ClockMinutesOnes = Digit(byteToDecode);
                    break;
                case 16:
                    SportType.HomeShotOnGoalTens = Bcd(byteToDecode, 1);
                    SportType.HomeShotOnGoalOnes = Bcd(byteToDecode, 0);
                    // A non-zero flag byte marks a goal with 'G'; a zero flag sets the field to a
                    // blank.
                    SportType.HomeGoal = flagByte != 0 ? 'G' : ' ';
                    break;
                case 17:
                    SportType.GuestShotOnGoalTens = Bcd(byteToDecode, 1);
                    SportType.GuestShotOnGoalOnes = Bcd(byteToDecode, 0);
                    SportType.GuestGoal = flagByte != 0 ? 'G' : ' ';
                    break;
                case 4:
                    SportType.ShotClockTens = Bcd(byteToDecode, 1);
                    SportType.ShotClockOnes = Bcd(byteToDecode, 0);
                    break;
                case 20:
                    // How this value is read depends on ClockMode, which only address 21 sets, so
                    // its meaning follows the last address-21 message. In '.' mode it is the
                    // seconds and the minutes show '00'; otherwise it is the minutes.
                    if (SportType.ClockMode == '.')
                    {
                        SportType.ClockMinutesTens = '0';
                        SportType.ClockMinutesOnes = '0';
                        SportType.ClockSecondTens = Bcd(byteToDecode, 1);
                        SportType.ClockSecondOnes = Bcd(byteToDecode, 0);
                    }
                    else
                    {
                        SportType.ClockMinutesTens = Bcd(byteToDecode, 1);
                        SportType.ClockMinutesOnes = Bcd(byteToDecode, 0);
                    }
                    break;
                case 21:
                    // A blank low digit selects '.' (seconds and tenths), and any other digit
                    // selects ':' (minutes and seconds). Example: if the low digit is blank, the
                    // high digit becomes the tenths; if it is '7', the value supplies both seconds
                    // digits and the tenths reset to '0'.
                    SportType.ClockMode = Bcd(byteToDecode, 0) != ' ' ? ':' : '.';
                    if (SportType.ClockMode == '.')
                    {
                        SportType.ClockTenthsSecond = Bcd(byteToDecode, 1);
                    }
                    else
                    {
                        SportType.ClockSecondTens = Bcd(byteToDecode, 1);
                        SportType.ClockSecondOnes = Bcd(byteToDecode, 0);
                        SportType.ClockTenthsSecond = '0';
                    }
                    break;
                case 31:
                    SportType.Period = Digit(byteToDecode);
                    break;
                case 24:
                    // The tens digit goes through BlankZero with a blank substitute; the ones
                    // digit is written as decoded.
                    SportType.HomeScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.HomeScoreOnes = Bcd(byteToDecode, 0);
                    break;
                case 25:
                    SportType.GuestScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.GuestScoreOnes = Bcd(byteToDecode, 0);
                    break;
            }
            return SportType;
        }
    }
}
