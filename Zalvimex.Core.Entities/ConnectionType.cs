/*
 * Enumerates connection kinds with fixed numeric values, from wired and serial links to UDP.
 */
namespace Zalvimex.Core.Entities
{
    public enum ConnectionType
    {
        Wired = 0,
        Wireless = 1,
        Rs232 = 2,
        Rs422 = 3,
        Inverted = 4,
        POffset3 = 5,
        Wired_Slow = 6,
        WirelessZigBee = 7,
        UDP = 8,
        WiredLegacyScoreLinkI = 9
    }
}
