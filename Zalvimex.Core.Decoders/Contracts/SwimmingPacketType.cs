using System.ComponentModel;

namespace Zalvimex.Core.Decoders.Contracts
{
    /// <summary>
    /// Identifies which swimming packet type to build
    /// </summary>
    public enum SwimmingPacketType
    {
        /// <summary>
        /// Numbering starts at 1, so default(SwimmingPacketType), which is 0, is not a named type.
        /// </summary>
        [Description("Event")]
        Event = 1,
        [Description("Rows")]
        Rows = 2
    }

    /// <summary>
    /// Identifies which swimming row type to build
    /// </summary>
    public enum SwimmingRowType
    {
        /// <summary>
        /// Each value covers three rows, so the first row is value * 3 + 1, for example Row7To9 = 2
        /// gives row 7.
        /// </summary>
        Row1To3 = 0,
        Row4To6 = 1,
        Row7To9 = 2
    }
}
