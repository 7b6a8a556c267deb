/*
 * Lists decode modes, each mapped by DefaultValue to a one-character string code that GetValue
 * returns; for example, NoDecode yields "0" and DecodeMp70 yields "7".
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum PicDecodeType
    {
        [DefaultValue("0")]
        NoDecode = 0,
        [DefaultValue("N")]
        DecodeNevco = 1,
        [DefaultValue("F")]
        DecodeMp69 = 2,
        [DefaultValue("7")]
        DecodeMp70 = 3,
        [DefaultValue("D")]
        DecodeDaktronics4000 = 4,
        [DefaultValue("S")]
        DecodeSerialNonStandard = 5
    }
}
