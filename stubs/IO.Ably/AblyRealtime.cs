// Stand-in for the Ably realtime client (package IO.Ably, not served here), compiled into the
// program in its place. It makes no network call: channels live in an in-process registry, the
// AuthCallback is called when the client "connects" (is created), and the stand-in side,
// AblyRealtime.Deliver, hands a message to the subscriptions of a channel, as the cloud would.
using System.Collections.Concurrent;

namespace IO.Ably
{
    public class TokenParams
    {
    }

    public class ClientOptions
    {
        public Func<TokenParams, Task<object>> AuthCallback { get; set; }
        public string Environment { get; set; }
    }

    public class Message
    {
        public string Name { get; set; }
        public object Data { get; set; }
    }

    public class Presence
    {
        public ConcurrentDictionary<string, object> Members { get; } = new ConcurrentDictionary<string, object>();

        public void EnterClient(string clientId, object data) => Members[clientId] = data;
    }

    public class RealtimeChannel
    {
        private readonly ConcurrentDictionary<string, List<Action<Message>>> _subscriptions = new ConcurrentDictionary<string, List<Action<Message>>>();

        public Presence Presence { get; } = new Presence();

        public void Subscribe(string name, Action<Message> handler) => _subscriptions.GetOrAdd(name, _ => new List<Action<Message>>()).Add(handler);

        internal void Publish(Message message)
        {
            if (_subscriptions.TryGetValue(message.Name, out var handlers))
                handlers.ForEach(handler => handler(message));
        }
    }

    public class RealtimeChannels
    {
        private readonly ConcurrentDictionary<string, RealtimeChannel> _channels = new ConcurrentDictionary<string, RealtimeChannel>();

        public RealtimeChannel Get(string name) => _channels.GetOrAdd(name, _ => new RealtimeChannel());
    }

    public class AblyRealtime
    {
        private static readonly ConcurrentBag<AblyRealtime> _clients = new ConcurrentBag<AblyRealtime>();

        public AblyRealtime(ClientOptions options)
        {
            Token = options.AuthCallback?.Invoke(new TokenParams());
            _clients.Add(this);
        }

        public RealtimeChannels Channels { get; } = new RealtimeChannels();

        /// <summary>The token the AuthCallback gave when the client connected.</summary>
        public Task<object> Token { get; }

        /// <summary>
        /// The stand-in's cloud side: delivers a message named name with data on channel to every
        /// client's subscriptions.
        /// </summary>
        public static void Deliver(string channel, string name, object data)
        {
            foreach (var client in _clients)
                client.Channels.Get(channel).Publish(new Message { Name = name, Data = data });
        }
    }
}
