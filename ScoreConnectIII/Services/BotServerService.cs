using System.Net;
using System.Net.Sockets;
using Microsoft.Extensions.Configuration;

namespace ScoreConnectIII.Services
{
    public interface IBotServerService
    {
        void Start();
    }

    /// <summary>
    /// The local bot server on TCP 1402: stream clients ask it for data, and the networked boxes,
    /// pointed at this box's 1402, send their controller's bytes to it. Each accepted socket gets
    /// its own BOTClient. It listens on BotServerListenAddress (all addresses by default).
    /// </summary>
    public class BotServerService : IBotServerService
    {
        public const int PORT = 1402;

        private readonly IConfiguration _configuration;

        public BotServerService(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public void Start()
        {
            var listener = new TcpListener(IPAddress.Parse(_configuration.GetValue("BotServerListenAddress", "0.0.0.0")), PORT);
            listener.Start();
            ConfigData.CancelToken.Token.Register(listener.Stop);
            Util.Debug.Print("Local BotServer", "Listening on " + listener.LocalEndpoint);
            new Thread(() =>
            {
                while (!ConfigData.CancelToken.IsCancellationRequested)
                {
                    try
                    {
                        var client = new BOTClient("TCP_CONN", listener.AcceptSocket());
                        BOTClient.Clients.Add(client);
                        client.Start();
                    }
                    catch (SocketException)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
        }
    }
}
