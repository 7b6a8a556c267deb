namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
    /// <summary>
    /// Framing bytes of the Proline stream.
    /// </summary>
    internal static class myconsts
    {
        internal const byte STX = 0x02;
        internal const byte ETX = 0x03;
    }
}
