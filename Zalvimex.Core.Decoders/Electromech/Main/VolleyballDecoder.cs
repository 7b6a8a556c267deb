/*
 * Applies one Electromech message to a persistent Volleyball snapshot. Address 2 sets ClockMode
 * from the flag byte, and addresses 1 and 0 are read against that mode, so their meaning follows
 * the last address-2 message. Scores, timeouts, games won and the game number come from fixed
 * addresses. Unlisted addresses leave everything except EventId untouched.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Electromech.Main
{
    public class VolleyballDecoder : ElectromechDecoderBase<Volleyball>, IDecoder
    {
        public VolleyballDecoder()
        {
        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Volleyball;

            var addressByte = GetAddressByte(packet);
            var flagByte = GetFlagByte(packet);
            var byteToDecode = GetValueToDecode(packet);
            switch (addressByte)
            {
                case 1:
                    // In '.' mode the value is the seconds and the minutes show '00'; in ':' mode
                    // it is the minutes and the tenths reset to '0'.
                    if (SportType.ClockMode == '.')
                    {
                        SportType.ClockSecondTens = Bcd(byteToDecode, 1);
                        SportType.ClockSecondOnes = Bcd(byteToDecode, 0);
                        SportType.ClockMinutesTens = '0';
                        SportType.ClockMinutesOnes = '0';
                    }
                    else
                    {
                        SportType.ClockMinutesTens = Bcd(byteToDecode, 1);
                        SportType.ClockMinutesOnes = Bcd(byteToDecode, 0);
                        SportType.ClockTenthsSecond = '0';
                    }
                    break;
                case 0:
                    // In '.' mode only the high digit is used, as tenths; in ':' mode both digits
                    // are the seconds.
                    if (SportType.ClockMode == '.')
                    {
                        SportType.ClockTenthsSecond = Bcd(byteToDecode, 1);
                    }
                    else
                    {
                        SportType.ClockSecondTens = Bcd(byteToDecode, 1);
                        SportType.ClockSecondOnes = Bcd(byteToDecode, 0);
                    }
                    break;
                case 2:
                    SportType.ClockMode = flagByte != 0 ? ':' : '.';
                    break;
                case 8:
                    SportType.HomeScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.HomeScoreOnes = Bcd(byteToDecode, 0);
                    break;
                case 9:
                    SportType.GuestScoreTens = BlankZero(Bcd(byteToDecode, 1), ' ');
                    SportType.GuestScoreOnes = Bcd(byteToDecode, 0);
                    break;
                case 15:
                    SportType.HomeTimeout = Digit(byteToDecode);
                    break;
                case 11:
                    SportType.GuestTimeout = Digit(byteToDecode);
                    break;
                case 12:
                    // One value packs both teams' games won: the low digit is home and the high
                    // digit is guest. Example: digits 2 from Bcd index 1 and 1 from index 0 give
                    // guest 2 and home 1.
                    SportType.HomeGamesWon = Bcd(byteToDecode, 0);
                    SportType.GuestGamesWon = Bcd(byteToDecode, 1);
                    break;
                case 13:
                    SportType.Game = Bcd(byteToDecode, 0);
                    break;
            }
            return SportType;
        }
    }
}
