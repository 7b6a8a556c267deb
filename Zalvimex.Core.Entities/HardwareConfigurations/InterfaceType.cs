/*
 * Lists interface kinds whose int DefaultValue codes run one above their ordinals; for example,
 * Digi has ordinal 2, so GetValue returns 3.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum InterfaceType
    {
        [DefaultValue(1)]
        Pic = 0,
        [DefaultValue(2)]
        Laird = 1,
        [DefaultValue(3)]
        Digi = 2,
        [DefaultValue(4)]
        Silabs = 3,
        [DefaultValue(5)]
        SilabsZigBee = 4,
        [DefaultValue(6)]
        WirelessReceiverNoConfiguration = 5,
        [DefaultValue(7)]
        UDP = 6,
        [DefaultValue(8)]
        DigiCheckVersion = 7
    }

}
