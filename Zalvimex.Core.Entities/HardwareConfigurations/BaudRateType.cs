/*
 * Lists serial baud rates whose ordinals differ from the rates themselves; the rate sits in a
 * DefaultValue attribute that GetValue returns, so _9600 has ordinal 6 but yields 9600.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum BaudRateType
    {
        /// <summary>
        /// Every value here is an int, matching the int type GetEnumValue casts to for this enum.
        /// </summary>
        [DefaultValue(110)]
        _110 = 0,
        [DefaultValue(300)]
        _300 = 1,
        [DefaultValue(600)]
        _600 = 2,
        [DefaultValue(1200)]
        _1200 = 3,
        [DefaultValue(2400)]
        _2400 = 4,
        [DefaultValue(4800)]
        _4800 = 5,
        [DefaultValue(9600)]
        _9600 = 6,
        [DefaultValue(10000)]
        _10000 = 7,
        [DefaultValue(14400)]
        _14400 = 8,
        [DefaultValue(19200)]
        _19200 = 9,
        [DefaultValue(38400)]
        _38400 = 10,
        [DefaultValue(57600)]
        _57600 = 11,
        [DefaultValue(62100)]
        _62100 = 12,
        [DefaultValue(115200)]
        _115200 = 13,
        [DefaultValue(128000)]
        _128000 = 14,
        [DefaultValue(256000)]
        _256000 = 15
    }
}
