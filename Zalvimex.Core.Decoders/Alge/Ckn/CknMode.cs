/*
 * Named values 1 and 2 for the field-offset multiplier the basketball decoder takes.
 */
namespace Zalvimex.Core.Decoders.Alge.Ckn
{
    internal static class CknMode
    {
        public const int V1 = 1;
        public const int V2 = 2;
    }
}
