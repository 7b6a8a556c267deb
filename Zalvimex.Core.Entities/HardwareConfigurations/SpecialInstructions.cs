/*
 * Lists instruction kinds whose int DefaultValue codes equal their ordinals.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum SpecialInstructions
    {
        [DefaultValue(0)]
        None = 0,
        [DefaultValue(1)]
        RFRadioInstructions = 1
    }
}
