/*
 * Kinds of bot data, each mapped to the last segment of a BrokerService MQTT topic.
 */
namespace Utils
{
    public enum BotDataType
    {
        Sbdata,
        Json,
        Raw
    }
}
