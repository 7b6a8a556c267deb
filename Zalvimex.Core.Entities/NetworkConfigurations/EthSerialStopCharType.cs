/*
 * Nine stop-character choices, stored as positions 0 to 8, each labelled with a string ending in
 * h.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.NetworkConfigurations
{
    public enum EthSerialStopCharType
    {
        [DefaultValue("04h")]
        _04h = 0,
        [DefaultValue("17h")]
        _17h = 1,
        [DefaultValue("abh")]
        _abh = 2,
        [DefaultValue("1dh")]
        _1dh = 3,
        [DefaultValue("20h")]
        _20h = 4,
        /// <summary>
        /// _0dh is also a start-character choice, but its position here is 5, not 6, so positions
        /// cannot be shared across the two enums.
        /// </summary>
        [DefaultValue("0Dh")]
        _0dh = 5,
        [DefaultValue("05h")]
        _05h = 6,
        [DefaultValue("03h")]
        _03h = 7,
        [DefaultValue("0Ah")]
        _0ah = 8,
    }
}
