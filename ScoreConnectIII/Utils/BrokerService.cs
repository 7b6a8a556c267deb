/*
 * Publishes bot data as MQTT messages to a broker on the local machine. The factory builds an
 * MQTTnet client, hooks its connecting, connected and disconnected events, and starts connecting.
 * The event handlers keep a shared connection status that Send checks. Messages go out only while
 * connected, and a disconnected client is asked to reconnect instead. Disposing disconnects and
 * releases the client.
 */
using MQTTnet;

namespace Utils
{
    public class BrokerService : IDisposable
    {
        private const string LocalHost = "127.0.0.1";
        private readonly IMqttClient _client;
        /// <summary>
        /// Starts as Disconnected and is written only by the three client event handlers below;
        /// Send reads it to choose between publishing and reconnecting.
        /// </summary>
        private MqttConnectionStatus _connectionStatus = MqttConnectionStatus.Disconnected;
        /// <summary>
        /// Starts MQTT client (connects to our broker)
        /// </summary>
        private BrokerService()
        {
            var factory = new MqttClientFactory();
            _client = factory.CreateMqttClient();

            _client.ConnectingAsync += _client_ConnectingAsync;
            _client.ConnectedAsync += _client_ConnectedAsync;
            _client.DisconnectedAsync += _client_DisconnectedAsync;

            var options = new MqttClientOptionsBuilder().WithTcpServer(LocalHost).Build();

            // The connect task is not awaited, so the constructor can return while the status is
            // still Disconnected or Connecting; the handlers update it when the library raises its
            // events.
            _client.ConnectAsync(options);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_client != null)
            {
                // Waits synchronously for the disconnect attempt to finish before the client is
                // disposed.
                _client.TryDisconnectAsync().GetAwaiter().GetResult();
                _client.Dispose();
            }
        }

        /// <summary>
        /// Factory to create a new instance.
        /// </summary>
        public static BrokerService CreateBrokerService()
        {
            return new BrokerService();
        }


        /// <summary>
        /// Send bot-related data to our backend
        /// </summary>
        /// <param name="botNumber">Bot number which is sending the data</param>
        /// <param name="data">The actual data code.</param>
        /// <param name="dataType"></param>
        public Task SendBotData(int botNumber, string data, BotDataType dataType) => this.Send($"bot/{botNumber}/{GetDataType(dataType)}", data);

        /// <summary>
        /// Sends the message to the MQTT connection
        /// </summary>
        /// <param name="topic">The topic.</param>
        /// <param name="data">The message.</param>
        /// <returns></returns>
        public async Task Send(string topic, string data)
        {
            if (_connectionStatus == MqttConnectionStatus.Connected)
            {
                var applicationMessage = new MqttApplicationMessageBuilder()
                    .WithTopic(topic)
                    .WithPayload(data)
                    .Build();

                await _client.PublishAsync(applicationMessage);
            }
            else if (_connectionStatus == MqttConnectionStatus.Disconnected)
            {
                // The message passed to this call is not published here; reconnecting only
                // restores the link for later calls. While the status is Connecting, neither
                // branch runs and the message is likewise dropped.
                await _client.ReconnectAsync();
            }
        }

        /// <summary>
        /// Maps the enum to the topic's last segment, so bot 3 sending Json publishes to
        /// "bot/3/json"; a value outside the enum yields an empty segment and the topic "bot/3/".
        /// </summary>
        private string GetDataType(BotDataType dataType)
        {
            switch (dataType)
            {
                case BotDataType.Sbdata:
                    return "sbdata";
                case BotDataType.Json:
                    return "json";
                case BotDataType.Raw:
                    return "raw";
                default:
                    return string.Empty;
            }
        }

        private Task _client_DisconnectedAsync(MqttClientDisconnectedEventArgs arg)
        {
            _connectionStatus = MqttConnectionStatus.Disconnected;
            return Task.CompletedTask;
        }

        Task _client_ConnectedAsync(MqttClientConnectedEventArgs arg)
        {
            _connectionStatus = MqttConnectionStatus.Connected;
            return Task.CompletedTask;
        }

        Task _client_ConnectingAsync(MqttClientConnectingEventArgs arg)
        {
            _connectionStatus = MqttConnectionStatus.Connecting;
            return Task.CompletedTask;
        }
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
    }
}
