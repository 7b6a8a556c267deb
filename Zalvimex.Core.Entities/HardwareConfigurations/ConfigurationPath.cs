/*
 * Enumerates setup paths: bot only, bot with a wireless receiver by group and/or channel, or UDP.
 */
namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum ConfigurationPath
    {
        OnlyBot =  0,
        BotAndWirelessReceiverWithGroupAndChannel = 1,
        BotAndWirelessReceiverWithGroup = 2,
        BotAndWirelessReceiverWithChannel = 3,
        UDP = 4

    }

}
