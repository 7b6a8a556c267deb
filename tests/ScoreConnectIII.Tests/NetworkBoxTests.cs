using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ScoreConnectIII.Tests
{
    /// <summary>
    /// The network box stand-in runs as a test host in its own network namespace (10.77.0.2),
    /// joined to this machine (10.77.0.1) by a veth pair.
    /// </summary>
    public class NetworkBoxTests
    {
        /// <summary>
        /// Every box runs in the scbox namespace, with the test's extra options after that.
        /// Disposing the returned handle sends it SIGTERM.
        /// </summary>
        private static ProgramProcess.StandIn StartBox(string arguments = "") => ProgramProcess.StartStandIn("network_box.py", "--netns scbox " + arguments);

        /// <summary>
        /// Posts {"command": ...} to the box api with the box login and parses the reply as a JSON
        /// object, blocking on each step. The command is inserted as it is, so it must be a plain
        /// word without quotes.
        /// </summary>
        private static JObject Ask(string command)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String("admin:scorelink"u8.ToArray()));
            return JObject.Parse(http.PostAsync("http://10.77.0.2/api", new StringContent($"{{\"command\":\"{command}\"}}")).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Makes slot 0 an enabled network slot that still needs configuration, as bot 42, with the
        /// given box type and vendor 0 basketball decoding. ProgramProcess applies it after the
        /// slot defaults.
        /// </summary>
        private static Action<ConfigData.Settings> BoxSlot(string type) => settings =>
        {
            var parms = settings.parms[0];
            parms.enabled = true;
            // The program configures the slot at start; the tests watch this turn false on success
            // or stay true on failure.
            parms.init_needed = true;
            parms.botnumber = 42;
            parms.scorelink_address = "10.77.0.2";
            // This machine's end of the veth pair; the configuration test expects the box's
            // primary server host to become this address.
            parms.scorelink_nic = "10.77.0.1";
            parms.scorelink_typ = type;
            parms.sbvendor = 0;
            parms.sbcode = (int)Zalvimex.Core.Entities.VendorSport.ZalvimexSBData_Basketball;
        };

        [Theory]
        [InlineData("good", true)]
        [InlineData("bad-length", false)]
        [InlineData("bad-marker", false)]
        public void DiscoveryFindsTheBoxAndIgnoresMalformedReplies(string reply, bool found)
        {
            // The reply option picks the discovery answer the box gives: well formed, with a wrong
            // length or with a wrong marker.
            using var box = StartBox($"--reply {reply}");
            using var program = new ProgramProcess();

            program.Type("DS");

            // WaitFor retries every 200 ms for up to 30 seconds and ignores exceptions, so reads
            // of a half-written settings file are simply retried.
            ProgramProcess.WaitFor(() => program.ReadSettings().devices.Count >= 2, "the device scan");
            var devices = program.ReadSettings().devices.Where(d => d.Address == "10.77.0.2").ToList();
            if (found)
                Assert.Equal(("ScoreLinkII", "0080A3123456", 42, "10.77.0.1"), (devices[0].Type, devices[0].Mac, devices[0].Bot, devices[0].Nic));
            else
                Assert.Empty(devices);
        }

        [Fact]
        public async Task ConfiguredBoxGetsTheVendorSettingsAndItsDataIsDecoded()
        {
            using var box = StartBox();
            using var program = new ProgramProcess(BoxSlot("ScoreLinkII"));
            using var mqtt = await MqttRecorder.Subscribe("bot/42/json");

            // Configuration gets 60 seconds instead of the default 30; the flag is read from the
            // saved settings file.
            ProgramProcess.WaitFor(() => !program.ReadSettings().parms[0].init_needed, "the configuration", 60);

            var saved = Ask("settings");
            Assert.Equal("10.77.0.1", (string)saved["server"]["primary"]["host"]);
            Assert.Equal(("19200", "16/17", "16h", "17h"), ((string)saved["serial"]["baud"], (string)saved["serial"]["mode"], (string)saved["serial"]["start_char"], (string)saved["serial"]["stop_char"]));
            // A home score ones digit of 2 on bot 42's topic shows the box's data went through the
            // decoder after the configuration.
            mqtt.WaitFor("bot/42/json", json => (string)JObject.Parse(json)["HomeScoreOnes"] == "2");
        }

        [Fact]
        public void BoxThatNeverConnectsBackFailsTheConfiguration()
        {
            // A reboot of 1000 seconds keeps the box away far longer than the 60-second wait
            // below, so it cannot connect back in time.
            using var box = StartBox("--type U3 --reboot-seconds 1000");
            using var program = new ProgramProcess(BoxSlot("ScoreLinkPlus"));

            ProgramProcess.WaitFor(() => program.ReadLog().Contains("BOT failed to init connect"), "the failed configuration", 60);

            // Waiting for the end line makes the check below see the settings after the whole
            // configuration run, not in the middle of it.
            ProgramProcess.WaitFor(() => program.ReadLog().Contains("Bot Configuration Ended"), "the end of the configuration");
            Assert.True(program.ReadSettings().parms[0].init_needed);
        }

        [Fact]
        public void OlderBoxGetsTheGivenPrimaryServer()
        {
            using var box = StartBox();
            Credentials.ScoreLink.ScoreLinkConf = new Credentials.Configurations.ScoreLink { XpicoPassword = "xpico" };
            Credentials.Cloud.CloudConf = new Credentials.Configurations.Cloud { BotServerAddress = "127.0.0.2", BackupServerAddress = "127.0.0.2" };
            // Assigned only when no earlier test in this process has already set it.
            ConfigData.CancelToken ??= new CancellationTokenSource();
            var parms = new ConfigData.Parms { scorelink_typ = ConfigData.BotOptions.ScoreLink.ToString(), scorelink_address = "10.77.0.2", scorelink_nic = "10.77.0.1" };

            Assert.True(ScoreLink_Init.SetBotPrimaryServerAddressOverNetwork(parms, "127.0.0.2"));

            Assert.Equal("127.0.0.2", (string)Ask("settings")["server"]["primary"]["host"]);
        }

        [Fact]
        public void TextConnectionCarriesACommandAndThenItsReply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // The connect completes against the listen backlog, so the accept after it returns
            // this connection.
            Assert.True(BOTDiscovery.OpenTCP("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            using var peer = listener.AcceptTcpClient();
            try
            {
                BOTDiscovery.WriteTCP("report\r", 1000);
                var buffer = new byte[64];
                // A single read of up to 64 bytes is expected to hold the whole command.
                var count = peer.GetStream().Read(buffer);
                peer.GetStream().Write(Encoding.ASCII.GetBytes("ok " + Encoding.ASCII.GetString(buffer, 0, count)));

                Assert.Equal("ok report\r", BOTDiscovery.ReadTCP(2000));
            }
            finally
            {
                // BOTDiscovery keeps its connection in static state, so it is closed even when an
                // assertion fails.
                BOTDiscovery.CloseTCP();
                listener.Stop();
            }
        }

        [Fact]
        public void NetworkChipFirmwareUpdateRunsToCompletionAndIsSkippedWhenCurrent()
        {
            using var box = StartBox();
            // The box fetches the image from the program's web host, which serves www/ of this folder.
            using var program = new ProgramProcess();
            // The box downloads the image from the program's web host, so the update code in this
            // process is pointed at that host's port.
            ConfigData.WEBSERVER_RUNNING_PORT = program.WebPort;
            var image = Path.Combine(AppContext.BaseDirectory, "www", "Update", ConfigData.firmware.twoforty_file);
            try
            {
                Credentials.ScoreLinkII.ScoreLinkIIConf = new Credentials.Configurations.ScoreLinkII { User = "admin", Password = "scorelink" };
                Credentials.Cloud.CloudConf = new Credentials.Configurations.Cloud { BotServerAddress = "127.0.0.2", BackupServerAddress = "127.0.0.2" };
                Directory.CreateDirectory(Path.GetDirectoryName(image));
                File.WriteAllText(image, "firmware");
                var parms = new ConfigData.Parms { scorelink_address = "10.77.0.2", scorelink_nic = "10.77.0.1" };

                // Given the current version number, Check returns false and the box keeps its
                // older version.
                Assert.False(TwoFortyUpdateCheck.Check(ConfigData.firmware.twoforty_version, parms));
                Assert.Equal("20230101000000", (string)Ask("version")["version"]);

                // Given the box's older number, the update runs and the box then reports the newer
                // version.
                Assert.True(TwoFortyUpdateCheck.Check(20230101000000, parms));
                Assert.Equal("20240815203904", (string)Ask("version")["version"]);
            }
            finally
            {
                File.Delete(image);
            }
        }
    }
}
