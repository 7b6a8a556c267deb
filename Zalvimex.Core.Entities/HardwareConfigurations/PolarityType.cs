/*
 * Maps inverted and normal polarity to the codes "I" and "N".
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum PolarityType
    {
        [DefaultValue("I")]
        Inverted = 0,
        [DefaultValue("N")]
        Normal = 1
    }
}
