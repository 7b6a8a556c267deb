/*
 * Holds fixed display names for debug topics, one string constant per area of the program: local
 * and cloud bot servers, bot configuration, search and firmware, data emulation, decoding and
 * recording, the MQTT server, internal services, software update, remote support and the
 * USB/serial manager.
 */
namespace Utils
{
    public static class DebugTopics
    {
        public const string LocalBotServer = "Local BotServer";

        public const string CloudBotServer = "Cloud BotServer";

        public const string BotConfiguration = "Bot Configuration";

        public const string BotsSearch = "Bot's Search";

        public const string BotFirmwareCheck = "Bot Firmware Check";

        public const string BotFirmwareUpdate = "Bot Firmware Update";

        public const string DataEmulation = "Data Emulation";

        public const string DataDecoding = "Data Decoding";

        public const string DataRecording = "Data Recording";

        public const string MQTTServer = "MQTT Server";

        public const string InternalServices = "Internal Services";

        public const string SoftwareUpdate = "Software Update";

        public const string RemoteSupport = "Remote Support";

        public const string USBSerialManager = "USB/Serial Manager";
    }
}
