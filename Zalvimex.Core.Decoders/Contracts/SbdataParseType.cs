/*
 * Layout choices for timer data; TimingDecoder builds its Timer with Lanes.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public enum SbdataParseType
    {
        Lanes,
        FullClock,
        OnlySecondsClock
    }
}
