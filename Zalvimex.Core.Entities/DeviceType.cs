/*
 * Names the two devices that DataValueAttribute lookups choose between.
 */
namespace Zalvimex.Core.Entities
{
    public enum DeviceType
    {
        Scorelink1 = 0,
        Scorelink2 = 1
    }
}
