/*
 * Tags whose names, taken through ToString, label the messages pushed to the WebSocket server.
 */
namespace Utils
{
    public enum WebSocketTagType
    {
        Status,
        Logs,
        SBData,
        Capture_Size_Alert,
        Bot_Online,
        Can_Capture,
        Special_Info,
        FirmwareUpdateInfo
    }
}
