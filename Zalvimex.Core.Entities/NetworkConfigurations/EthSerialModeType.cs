/*
 * Serial framing modes, each tied to a text label; the first two have one label for all devices,
 * while the rest carry a label per device type.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.NetworkConfigurations
{
    public enum EthSerialModeType
    {
        [DefaultValue("55aa")]
        _55AA = 0,
        [DefaultValue("delay")]
        Delay = 1,
        /// <summary>
        /// Scorelink1 labels use slash or plus separators, and Scorelink2 labels use spaces in
        /// their place.
        /// </summary>
        [DataValue(DeviceType.Scorelink1, "16/17")]
        [DataValue(DeviceType.Scorelink2, "16 17")]
        _16_17 = 2,
        [DataValue(DeviceType.Scorelink1, "start/length")]
        [DataValue(DeviceType.Scorelink2, "start length")]
        Start_Length = 3,
        [DataValue(DeviceType.Scorelink1, "start/end")]
        [DataValue(DeviceType.Scorelink2, "start end")]
        Start_End = 4,
        [DataValue(DeviceType.Scorelink1, "delay+framing")]
        [DataValue(DeviceType.Scorelink2, "delay framing")]
        Delay_Framing = 5
    }
}
