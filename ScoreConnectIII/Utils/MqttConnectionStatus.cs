/*
 * Connection states that BrokerService tracks from its MQTT client's events.
 */
using MQTTnet;

namespace Utils
{
    public enum MqttConnectionStatus
    {
        Disconnected,
        Connecting,
        Connected
    }

}
