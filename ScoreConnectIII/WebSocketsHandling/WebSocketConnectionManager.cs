/*
 * Keeps open WebSockets in a thread-safe dictionary keyed by generated ids.
 */
using System;
using System.Collections.Concurrent;
using System.Net.WebSockets;

namespace ScoreConnectIII.WebSocketsHandling
{
    public class WebSocketConnectionManager
    {
        /// <summary>
        /// Concurrent because sockets may be added and removed from several requests at once.
        /// </summary>
        private ConcurrentDictionary<string, WebSocket> _sockets = new ConcurrentDictionary<string, WebSocket>();

        /// <summary>
        /// Returns the live dictionary itself, so callers see later changes.
        /// </summary>
        public ConcurrentDictionary<string, WebSocket> GetAllSockets()
        {
            return _sockets;
        }

        public string AddSocket(WebSocket webSocket)
        {
            // A new GUID string per socket makes a key collision practically impossible.
            string connId  = Guid.NewGuid().ToString();
            _sockets.TryAdd(connId,webSocket);
            Console.WriteLine("connection Id: "+connId);
            return connId; //SocketId
        }

        public WebSocket RemoveSocketWithId(string socketId)
        {
            WebSocket webSocket;
            // An unknown id leaves webSocket null, and null is returned.
            _sockets.TryRemove(socketId, out webSocket);
            return webSocket;
        }
    }    
}
