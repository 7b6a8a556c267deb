using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using MQTTnet;
using Newtonsoft.Json;

namespace ScoreConnectIII.Tests
{
    /// <summary>
    /// The program run as a user runs it, in its own process, with TMPDIR pointing at a fresh
    /// folder: the code's own lookup then finds the settings written there and logs there too.
    /// </summary>
    public sealed class ProgramProcess : IDisposable
    {
        private readonly Process _process;

        public string Folder { get; } = Directory.CreateTempSubdirectory("scoreconnect-test").FullName;
        public string DataFolder => Path.Combine(Folder, "scoreconnectiii");
        public string SettingsFile => Path.Combine(DataFolder, "settings.json");
        public int WebPort { get; }
        public HttpClient Http { get; }

        /// <summary>
        /// Starts the program on settings made of the slot defaults changed by configure, on a free
        /// web port. Settings text, when given, is written as it is instead, and the program is
        /// expected on the default port.
        /// </summary>
        public ProgramProcess(Action<ConfigData.Settings> configure = null, string settingsText = null, Dictionary<string, string> environment = null)
        {
            Directory.CreateDirectory(DataFolder);
            var settings = DefaultSettings(configure);
            WebPort = settingsText == null ? settings.customWebPort = FreePort() : settings.customWebPort;
            File.WriteAllText(SettingsFile, settingsText ?? JsonConvert.SerializeObject(settings));
            var programFolder = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            var start = new ProcessStartInfo("dotnet", "ScoreConnectIII.dll")
            {
                WorkingDirectory = programFolder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["TMPDIR"] = Folder;
            foreach (var (name, value) in environment ?? new Dictionary<string, string>())
                start.Environment[name] = value;
            _process = Process.Start(start);
            _process.OutputDataReceived += (_, e) => { lock (Output) Output.Add(e.Data); };
            _process.ErrorDataReceived += (_, e) => { lock (Output) Output.Add(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            Http = new HttpClient { BaseAddress = new Uri($"http://127.0.0.1:{WebPort}/"), Timeout = TimeSpan.FromSeconds(10) };
            try
            {
                WaitFor(() => Http.GetAsync("/").Result.IsSuccessStatusCode, "the web host to answer");
            }
            catch (TimeoutException error)
            {
                lock (Output)
                    throw new TimeoutException(error.Message + ":\n" + string.Join("\n", Output.TakeLast(20)));
            }
        }

        public List<string> Output { get; } = new List<string>();

        public static ConfigData.Settings DefaultSettings(Action<ConfigData.Settings> configure)
        {
            var saved = ConfigData.settings;
            ConfigData.settings = new ConfigData.Settings();
            ConfigData.settings.parms.Add(new ConfigData.Parms());
            ConfigData.DefaultSlotConfig(0);
            var settings = ConfigData.settings;
            ConfigData.settings = saved;
            configure?.Invoke(settings);
            return settings;
        }

        public void Type(string line) => _process.StandardInput.WriteLine(line);

        public string ReadLog() =>
            string.Join("\n", Directory.GetFiles(DataFolder, "ScoreConnectIII_*.txt").Select(f =>
            {
                using var reader = new StreamReader(new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                return reader.ReadToEnd();
            }));

        public ConfigData.Settings ReadSettings() => JsonConvert.DeserializeObject<ConfigData.Settings>(File.ReadAllText(SettingsFile));

        public static void WaitFor(Func<bool> condition, string what, int seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                try
                {
                    if (condition())
                        return;
                }
                catch
                {
                }
                Thread.Sleep(200);
            }
            throw new TimeoutException("Timed out waiting for " + what);
        }

        /// <summary>
        /// Starts one of the stand-ins of stubs/ and waits for the first line it writes to standard
        /// error, which says it is ready. Disposing it stops it (SIGTERM, so it can clean up).
        /// </summary>
        public static StandIn StartStandIn(string script, string arguments)
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "ScoreConnectIII.sln")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            var standIn = Process.Start(new ProcessStartInfo("python3", $"{Path.Combine(root, "stubs", script)} {arguments}")
            {
                RedirectStandardError = true,
                RedirectStandardOutput = true,
            });
            standIn.StandardError.ReadLine();
            return new StandIn(standIn);
        }

        public sealed class StandIn(Process process) : IDisposable
        {
            public void Dispose()
            {
                Process.Start("kill", $"-TERM {process.Id}").WaitForExit();
                process.WaitForExit(15000);
                process.Dispose();
            }
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            try
            {
                _process.Kill(true);
                _process.WaitForExit(10000);
            }
            catch
            {
            }
            Http.Dispose();
        }
    }

    /// <summary>
    /// An MQTT client on the program's broker that keeps the last payload of each topic.
    /// </summary>
    public sealed class MqttRecorder : IDisposable
    {
        private readonly IMqttClient _client = new MqttClientFactory().CreateMqttClient();
        private readonly Dictionary<string, string> _last = new Dictionary<string, string>();

        public static async Task<MqttRecorder> Subscribe(string topics)
        {
            var recorder = new MqttRecorder();
            recorder._client.ApplicationMessageReceivedAsync += e =>
            {
                lock (recorder._last) recorder._last[e.ApplicationMessage.Topic] = e.ApplicationMessage.ConvertPayloadToString();
                return Task.CompletedTask;
            };
            await recorder._client.ConnectAsync(new MqttClientOptionsBuilder().WithTcpServer("127.0.0.1", 1883).Build());
            await recorder._client.SubscribeAsync(topics);
            return recorder;
        }

        /// <summary>The last payload on topic, once it came; null before.</summary>
        public string this[string topic]
        {
            get { lock (_last) return _last.GetValueOrDefault(topic); }
        }

        /// <summary>Waits until a payload on topic meets the condition, and returns it.</summary>
        public string WaitFor(string topic, Func<string, bool> condition = null)
        {
            ProgramProcess.WaitFor(() => this[topic] is { } payload && (condition == null || condition(payload)), "a message on " + topic);
            return this[topic];
        }

        public void Dispose() => _client.Dispose();
    }
}
