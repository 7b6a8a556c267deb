/*
 * Two mode choices whose DefaultValue strings give their text labels.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.NetworkConfigurations
{
    public enum EthSerialIntModeType
    {
        [DefaultValue("4Dh")]
        _4Dh = 0,
        [DefaultValue("4Ch")]
        _4Ch = 1
    }
}
