/*
 * Lists the supported sport and decoder kinds. Each member carries a Description holding its
 * numeric value as a two-digit zero-padded string. Values skip 9–11, 14–15, 17–18 and 23, and 0 is
 * not a member.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Decoders.Utilities
{
    /// <summary>
    /// Enum for all events to be supported
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// Baseball is 1, so its Description is "01".
        /// </summary>
        [Description("01")]
        Baseball = 1,

        [Description("02")]
        Football = 2,

        [Description("03")]
        Basketball = 3,

        [Description("04")]
        Softball = 4,

        [Description("05")]
        Hockey = 5,

        [Description("06")]
        Volleyball = 6,

        [Description("07")]
        Lacrosse = 7,

        [Description("08")]
        Soccer = 8,

        [Description("12")]
        Wrestling = 12,

        [Description("13")]
        Swimming = 13,

        [Description("16")]
        Tennis = 16,

        /// <summary>
        /// AutoDetect uses the same code format as the sports.
        /// </summary>
        [Description("19")]
        AutoDetect = 19,

        [Description("20")]
        DragRacing = 20,

        [Description("21")]
        Rodeo = 21,

        [Description("22")]
        Timing = 22,

        [Description("24")]
        WaterPolo = 24,

        [Description("25")]
        Timer = 25,

        [Description("26")]
        SingleTimer = 26,

        [Description("27")]
        SwissTiming = 27,

        /// <summary>
        /// Generic, at 28, has the highest value.
        /// </summary>
        [Description("28")]
        Generic = 28
    }
}
