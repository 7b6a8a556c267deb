/*
 * Eight delay choices; each DefaultValue holds the setting, while the enum integer is only its
 * position, 0 to 7.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.NetworkConfigurations
{
    public enum EthSerialDelayType
    {
        [DefaultValue(1)]
        _1 = 0,
        [DefaultValue(2)]
        _2 = 1,
        [DefaultValue(3)]
        _3 = 2,
        [DefaultValue(4)]
        _4 = 3,
        [DefaultValue(5)]
        _5 = 4,
        [DefaultValue(6)]
        _6 = 5,
        /// <summary>
        /// The settings skip 7, so _8 sits at position 6 and _50 at position 7.
        /// </summary>
        [DefaultValue(8)]
        _8 = 6,
        [DefaultValue(50)]
        _50 = 7,
    }
}
