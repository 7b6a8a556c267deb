/*
 * Eight start-character choices, stored as positions 0 to 7, each labelled with a string ending in
 * h.
 */
using System.ComponentModel;

namespace Zalvimex.Core.Entities.NetworkConfigurations
{
    public enum EthSerialStartCharType
    {
        [DefaultValue("02h")]
        _02h = 0,
        [DefaultValue("16h")]
        _16h = 1,
        [DefaultValue("aah")]
        _aah = 2,
        [DefaultValue("01h")]
        _01h = 3,
        /// <summary>
        /// The label keeps its own letter case, which need not match the member name.
        /// </summary>
        [DefaultValue("FCh")]
        _fch = 4,
        [DefaultValue("04h")]
        _04h = 5,
        [DefaultValue("0Dh")]
        _0dh = 6,
        [DefaultValue("FFh")]
        _ffh = 7
    }
}
