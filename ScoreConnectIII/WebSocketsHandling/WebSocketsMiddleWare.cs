/*
 * Relays text messages between WebSocket clients of the web server, so that one client's message
 * reaches every other connected client. Each accepted socket is registered with the shared
 * WebSocketConnectionManager, which hands back an id. The receive loop passes each frame to a
 * handler that forwards text to the other sockets. The socket is removed from the manager on a
 * close frame or a WebSocketException.
 */
using System;
using Microsoft.AspNetCore.Http;
using System.Threading.Tasks;
using System.Net.WebSockets;
using System.Threading;
using System.Text;
using System.Linq;

namespace ScoreConnectIII.WebSocketsHandling
{
    public class WebSocketsMiddleWare
    {
        private readonly RequestDelegate _next;
        private readonly WebSocketConnectionManager _manager;

        public WebSocketsMiddleWare(RequestDelegate next,WebSocketConnectionManager manager)
        {
            _next = next;
            _manager = manager;
        }

        public async Task InvokeAsync(HttpContext context)
        {
            // Only WebSocket upgrades that do not arrive on Program.MQTT_WEBSOCKET_PORT are
            // handled here; those upgrades and plain HTTP requests go on to the next middleware.
            if (context.WebSockets.IsWebSocketRequest && context.Connection.LocalPort!=Program.MQTT_WEBSOCKET_PORT)
            {
                WebSocket webSocket = await context.WebSockets.AcceptWebSocketAsync();
                System.Console.WriteLine("websocket connection accepted!!!");
             
                // The returned id keys this socket both for skipping it when relaying and for
                // removing it later.
                var ConnId = _manager.AddSocket(webSocket);

                try
                {
                    // Awaiting the receive loop holds this request open for the connection's whole
                    // life; the loop ends once the socket leaves the Open state.
                    await ReceiveMessage(webSocket, async (result, buffer) =>
                    {
                        if (result.MessageType==WebSocketMessageType.Text)
                        {
                            var message = Encoding.UTF8.GetString(buffer, 0, result.Count);
                            await SendToAllInsteadOfId(message,ConnId);
                        }
                        else if (result.MessageType == WebSocketMessageType.Close)
                        {
                            // The socket is taken out of the manager first, then the client's
                            // close status is echoed back, which moves the socket out of Open and
                            // ends the loop.
                            var socket = _manager.RemoveSocketWithId(ConnId);
                            await socket.CloseAsync(result.CloseStatus.Value, result.CloseStatusDescription, CancellationToken.None);
                            System.Console.WriteLine("Websocket connection closed");
                        }
                    });
                }
                catch (WebSocketException)
                {
                    // A client gone without the close handshake.
                    _manager.RemoveSocketWithId(ConnId);
                }
            }
            else
            {
                await _next(context);
            }
        }

        private async Task SendConnIdAsync(WebSocket socket, string Id)
        {
            var buffer = Encoding.UTF8.GetBytes(Id);
            await socket.SendAsync(new ArraySegment<byte>(buffer),WebSocketMessageType.Text,true, CancellationToken.None);
        }

        private async Task SendToAllInsteadOfId(string message,string Id)
        {
            foreach (var socket in _manager.GetAllSockets())
            {
                // Only open sockets other than the sender get the message; each send is awaited in
                // turn.
                if (socket.Value.State==WebSocketState.Open && socket.Key.CompareTo(Id)!=0)
                {
                    await socket.Value.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(message)),
                    WebSocketMessageType.Text, true, CancellationToken.None);
                }
            }
        }

        

        private async Task ReceiveMessage(WebSocket socket, System.Func<WebSocketReceiveResult,byte[],Task> handleMessage)
        {
            // One 4 KB buffer is reused for every receive, so a longer message arrives as several
            // results, each relayed as its own text.
            var buffer = new byte[1024 * 4];
            while (socket.State == WebSocketState.Open)
            {
                var result= await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                await handleMessage(result, buffer);
            }
        }
    }
}
