using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using MQTTnet.AspNetCore;

namespace ScoreConnectIII
{
    /// <summary>
    /// Starts the engine (settings, logger, one worker per enabled slot, console commands) and the
    /// web host of Startup: pages, swagger and the websocket relay on settings.customWebPort, the
    /// relay's MQTT-over-websocket port 8083 and MQTT on 1883.
    /// </summary>
    public class Program
    {
        public const int MQTT_WEBSOCKET_PORT = 8083;
        public const int MQTT_PORT = 1883;

        public static void Main(string[] args)
        {
            ConfigData.CancelToken = new CancellationTokenSource();

            var configuration = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json", optional: false)
                .AddEnvironmentVariables()
                .AddCommandLine(args)
                .Build();
            var credentials = configuration.GetSection("CredentialsConfiguration").Get<Credentials.Configurations.CredentialsConfiguration>();
            Credentials.ScoreLinkII.ScoreLinkIIConf = credentials.ScoreLinkII;
            Credentials.ScoreLink.ScoreLinkConf = credentials.ScoreLink;
            Credentials.Cloud.CloudConf = credentials.Cloud;
            Credentials.WebUpdate.WebUpdateConf = credentials.WebUpdate;

            var hardware = ScoreLinkPi.ScoreLinkPi.IsHardWareScoreLinkPi() ? ConfigData.HardWareOptions.PiBot : ConfigData.HardWareOptions.ScoreConnectIII;
            ConfigData.ReadSettings(ConfigData.MaxSlots, hardware.ToString());
            ConfigData.LoadFirmwareInfo();
            for (var slot = 0; slot < ConfigData.settings.slots; slot++)
                ConfigData.Bots.Add(new ConfigData.Bot());
            ConfigData.WEBSERVER_RUNNING_PORT = ConfigData.settings.customWebPort;
            var host = Host.CreateDefaultBuilder(args)
                // The relay's sockets, the engine's own among them, end only when the host stops
                // waiting for them.
                .ConfigureHostOptions(options => options.ShutdownTimeout = TimeSpan.FromSeconds(2))
                .ConfigureWebHostDefaults(web => web
                    .UseStartup<Startup>()
                    .UseContentRoot(AppContext.BaseDirectory)
                    .UseKestrel(kestrel =>
                    {
                        kestrel.ListenAnyIP(ConfigData.settings.customWebPort);
                        kestrel.ListenAnyIP(MQTT_WEBSOCKET_PORT);
                        kestrel.ListenAnyIP(MQTT_PORT, listen => listen.UseMqtt());
                    }))
                .Build();
            ConfigData.CancelToken.Token.Register(() => host.StopAsync());
            // The logger's first push opens the engine's one socket to the relay, so the host
            // listens first.
            host.Start();
            Logger.Create(Logger.GetLoggingPath(), "ScoreConnectIII", 128, ConfigData.settings.log_life);
            ConfigData.MonitorSettings();
            host.Services.GetRequiredService<Services.IBotServerService>().Start();

            Start(RunWorkers);
            Start(RunConsole);
            host.WaitForShutdown();
        }

        private static Thread Start(ParameterizedThreadStart work, int slot = 0)
        {
            var thread = new Thread(work) { IsBackground = true };
            thread.Start(slot);
            return thread;
        }

        /// <summary>
        /// Keeps one worker per enabled slot running, as the slot's fields say. Each worker clears
        /// its thread field when it ends; an edit of settings.json reloads the settings and winds
        /// down the workers of the old ones, which then start again on the new.
        /// </summary>
        private static void RunWorkers(object _)
        {
            while (!ConfigData.CancelToken.IsCancellationRequested)
            {
                for (var slot = 0; slot < ConfigData.settings.slots; slot++)
                {
                    var parms = ConfigData.settings.parms[slot];
                    var bot = ConfigData.Bots[slot];
                    if (!parms.enabled)
                        continue;
                    if (parms.init_needed || parms.delete_pending)
                    {
                        if (bot.thread is not { IsAlive: true })
                            bot.thread = Start(new ScoreLink_Init().Start, slot);
                    }
                    else if (parms.emulate)
                    {
                        if (bot.botzerothread is not { IsAlive: true })
                        {
                            bot.Init();
                            bot.botnum = parms.botnumber;
                            var client = new BOTClient("EMULATE", new object[] { slot, bot, parms });
                            BOTClient.Clients.Add(client);
                            client.Start();
                        }
                    }
                    else if (parms.scorelink_address is "SER" or "USB" && bot.serialthread is not { IsAlive: true })
                    {
                        bot.serialthread = Start(new ScoreLink_Init().SerialHandler, slot);
                    }
                    if (ConfigData.settings.hasnetwork == 2 && bot.netthread is not { IsAlive: true })
                        bot.netthread = Start(new NetHandler().Start, slot);
                }

                try
                {
                    if (ConfigData.ParmsChanged.Wait(5000, ConfigData.CancelToken.Token))
                    {
                        var old = ConfigData.settings;
                        ConfigData.ReadSettings();
                        old.parms.ForEach(p => p.enabled = false);
                        Util.Debug.Print("Internal Services", "Settings changed, restarting the workers");
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        /// <summary>
        /// The console commands: the greeting, then one answer per line typed, until D or the end of
        /// the input.
        /// </summary>
        private static void RunConsole(object _)
        {
            Console.WriteLine(Command.Poll());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var answer = Command.Process(line);
                Console.WriteLine(answer);
                if (answer == "D")
                    break;
            }
        }
    }
}
