/*
 * Maps scoreboard or Pic source selection to a one-letter code via DefaultValue.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum DeviceSourceSelectionType
    {
        [DefaultValue("S")]
        Scoreboard = 0,
        [DefaultValue("P")]
        Pic = 1
    }
}
