/*
 * Pushes tagged string values to a WebSocket server on localhost at the configured web server
 * port, one JSON text message per call. All calls share a single static socket, which is replaced
 * when it is no longer usable. Every exception, including a failed connect or send, is caught and
 * discarded, so the returned task never reports a failure to callers.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Utils
{
    public static class WebSocketService
    {
        private static string _webSocketServerURL = $"ws://localhost:{ConfigData.WEBSERVER_RUNNING_PORT}";
        private static ClientWebSocket? _webSocket;

        public static async Task PushDataToWebSocketServer(WebSocketTagType tag, string value)
        {
            try
            {
                // The tag is sent by its enum name, so Bot_Online produces
                // {"tag":"Bot_Online","value":...}.
                var sendData = new { tag = tag.ToString(), value = value };
                string jsonMessage = JsonConvert.SerializeObject(sendData);

                // The socket is created on the first call, and again whenever the previous one is
                // neither open nor connecting; otherwise it is reused.
                if (_webSocket == null || (_webSocket.State != WebSocketState.Open && _webSocket.State != WebSocketState.Connecting))
                {
                    _webSocket?.Dispose();
                    _webSocket = new ClientWebSocket();
                    Uri serverUri = new Uri(_webSocketServerURL);
                    await _webSocket.ConnectAsync(serverUri, CancellationToken.None);
                }
                // A socket that is still Connecting from an earlier call is not sent on, so this
                // message is dropped.
                if (_webSocket.State == WebSocketState.Open)
                {
                    byte[] messageBytes = Encoding.UTF8.GetBytes(jsonMessage);
                    await _webSocket.SendAsync(new ArraySegment<byte>(messageBytes, 0, messageBytes.Length), WebSocketMessageType.Text, true, CancellationToken.None);
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
