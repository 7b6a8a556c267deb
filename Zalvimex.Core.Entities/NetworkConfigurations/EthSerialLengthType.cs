/*
 * Two length choices; positions 0 and 1 carry the text labels "19" and "20".
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.NetworkConfigurations
{
    public enum EthSerialLengthType
    {
        [DefaultValue("19")]
        _19 = 0,
        [DefaultValue("20")]
        _20 = 1
    }
}
