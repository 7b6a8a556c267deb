/*
 * Lists signal source kinds with one-character DefaultValue codes; for example, Rs485 yields "4"
 * and CurrentLoop yields "C".
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum SourceType
    {
        [DefaultValue("2")]
        Rs232 = 0,
        [DefaultValue("4")]
        Rs485 = 1,
        [DefaultValue("N")]
        Nevco = 2,
        [DefaultValue("C")]
        CurrentLoop = 3,
        [DefaultValue("X")]
        Xbee = 4
    }
}
