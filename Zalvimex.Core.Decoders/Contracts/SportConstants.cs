/*
 * Names the single characters that decoded scoreboard fields are compared against: clock
 * separators and run states, possession arrows, per-sport flags and markers, digits and letters.
 * Several names share one value, so the name used documents which field is meant.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public static class SportConstants
    {
        /// <summary>
        /// The clock separator picks the clock format: ':' for the normal display and '.' when
        /// tenths are shown.
        /// </summary>
        public const char CLOCK_MODE_NORMAL = ':';
        public const char CLOCK_MODE_TENTHS = '.';
        public const char CLOCK_RUN_STATUS = 'R';
        public const char CLOCK_STOPPED_STATUS = 'S';
        /// <summary>
        /// Possession arrows point left for home and right for guest.
        /// </summary>
        public const char HOME_POSESSION = '<';
        public const char GUEST_POSESSION = '>';
        public const char HORN = 'H';
        public const char ERROR_FLAG_ERROR = 'E';
        /// <summary>
        /// Same value as HORN and H.
        /// </summary>
        public const char ERROR_FLAG_HIT = 'H';
        public const char EMPTY_SPACE = ' ';
        public const char TOP_INNING = 'T';
        public const char BOTTOM_INNING = 'B';
        public const char INNING_INDICATOR = '.';
        public const char BONUS = 'B';
        public const char GOAL = 'G';
        /// <summary>
        /// WRESTLING, VOLLEYBALL and HOCKEY markers all share '*'.
        /// </summary>
        public const char ADVANTAGE_WRESTLING_MARKER = '*';
        public const char VOLLEYBALL_TEAM_SERVE = '*';

        public const char RODEO_PENALTY = 'P';
        public const char RODEO_RERIDE = 'R';

        /// <summary>
        /// '.' also serves as CLOCK_MODE_TENTHS and INNING_INDICATOR.
        /// </summary>
        public const char SWIMMING_FINISH_FLAG = '.';
        public const char FLAG = 'F';

        public const char HOCKEY_GOAL = '*';

        //Numbers
        public const char ONE = '1';
        /// <summary>
        /// Digits are chars, not ints: TWO - ZERO yields 2.
        /// </summary>
        public const char TWO = '2';
        public const char THREE = '3';
        public const char FOUR = '4';
        public const char FIVE = '5';
        public const char SIX = '6';
        public const char SEVEN = '7';
        public const char EIGHT = '8';
        public const char NINE = '9';
        public const char ZERO = '0';

        //Case base symbols
        public const char A = 'A';
        public const char B = 'B';
        /// <summary>
        /// Letter constants are case-sensitive, so B and b differ.
        /// </summary>
        public const char b = 'b';
        public const char C = 'C';
        public const char D = 'D';
        public const char E = 'E';
        public const char F = 'F';
        public const char H = 'H';
        public const char h = 'h';
        public const char G = 'G';
        public const char g = 'g';
        public const char P = 'P';
        public const char p = 'p';
        public const char V = 'V';
        public const char v = 'v';
        public const char T = 'T';
        public const char t = 't';
        public const char L = 'L';
        public const char R = 'R';
    }
}
