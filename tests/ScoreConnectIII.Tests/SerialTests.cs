/*
 * Checks the program's serial path against a scoreboard script that serves a serial device at a
 * link path in a fresh temporary folder. Each test starts the script with options for its
 * behaviour, then starts the program with slot 0 pointed at that link. It then watches the saved
 * settings, the log, MQTT output, or the script's record file of lines it received. The capture
 * test instead builds a bot and a reader thread in this process, on the static ConfigData state.
 */
using System.IO.Ports;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ScoreConnectIII.Tests
{
    public class SerialTests
    {
        /// <summary>Slot 0 as a ScoreLinkII on a serial port, decoding ZalviMex basketball.</summary>
        private static Action<ConfigData.Settings> Board(string port, bool initNeeded) => settings =>
        {
            // The port path is set on the settings as a whole, not on the slot.
            settings.serial_port = port;
            var parms = settings.parms[0];
            parms.enabled = true;
            parms.init_needed = initNeeded;
            parms.botnumber = 42;
            // An address of "USB" here, where the network tests give an IP address.
            parms.scorelink_address = "USB";
            parms.scorelink_typ = ConfigData.BotOptions.ScoreLinkII.ToString();
            parms.sbvendor = 0;
            parms.sbcode = (int)Zalvimex.Core.Entities.VendorSport.ZalvimexSBData_Basketball;
        };

        /// <summary>
        /// Each call makes a new folder, so tests running at the same time never share a link path.
        /// </summary>
        private static string Link() => Path.Combine(Directory.CreateTempSubdirectory("scoreconnect-tty").FullName, "tty");

        [Fact]
        public void ConfiguringASerialSlotStoresThePicsVersionAndSerialNumber()
        {
            var link = Link();
            using var board = ProgramProcess.StartStandIn("serial_scoreboard.py", $"--link {link}");
            using var program = new ProgramProcess(Board(link, initNeeded: true));

            ProgramProcess.WaitFor(() => !program.ReadSettings().parms[0].init_needed, "the configuration", 60);

            var parms = program.ReadSettings().parms[0];
            // The PIC version, serial number and speed the script reports must be stored in slot 0
            // once the configuration has finished.
            Assert.Equal((1.14, "00005A7B3C91", 19200), (parms.pic_version, parms.serial, parms.speed));
            Assert.Contains("PIC Command >I2 verified", program.ReadLog());
        }

        [Fact]
        public void PicSettingNotReadBackAsSentIsRetriedAndCountsAsFailed()
        {
            var link = Link();
            var record = Path.GetTempFileName();
            using var board = ProgramProcess.StartStandIn("serial_scoreboard.py", $"--link {link} --refuse I --record {record}");
            using var program = new ProgramProcess(Board(link, initNeeded: true));

            ProgramProcess.WaitFor(() => program.ReadLog().Contains("PIC Command >I2 failed"), "the failed setting", 60);

            // The record file must hold exactly five sends of the same setting before the failure
            // is logged.
            Assert.Equal(5, File.ReadAllLines(record).Count(l => l == ">I2"));
        }

        [Fact]
        public void CustomSerialDecodingSendsItsSerialStringToANewerPic()
        {
            var link = Link();
            var record = Path.GetTempFileName();
            // Version 1.15 makes the script answer as a newer PIC.
            using var board = ProgramProcess.StartStandIn("serial_scoreboard.py", $"--link {link} --version 1.15 --record {record}");
            // Configuration 36: Funtronix, custom serial decoding with 7E1.
            using var program = new ProgramProcess(settings =>
            {
                Board(link, initNeeded: true)(settings);
                settings.parms[0].vendorConfiguration = 36;
            });

            ProgramProcess.WaitFor(() => !program.ReadSettings().parms[0].init_needed, "the configuration", 60);

            // The custom serial string must reach the PIC as its own line in the record file.
            Assert.Contains(">S7E1", File.ReadAllLines(record));
        }

        [Fact]
        public async Task ControllerFramesOnTheSerialPortArriveDecoded()
        {
            var link = Link();
            using var board = ProgramProcess.StartStandIn("serial_scoreboard.py", $"--link {link}");
            // Without configuration, frames are decoded as soon as the program opens the port.
            using var program = new ProgramProcess(Board(link, initNeeded: false));
            using var mqtt = await MqttRecorder.Subscribe("bot/42/json");

            var first = JObject.Parse(mqtt.WaitFor("bot/42/json"));
            // A second payload with a different clock shows that frames keep arriving and are
            // decoded, not only the first one.
            var next = JObject.Parse(mqtt.WaitFor("bot/42/json", json => (string)JObject.Parse(json)["Clock"] != (string)first["Clock"]));

            // For example, "<basketball id> 9:58 42" matches: the event id, an m:ss clock and a
            // home score of 42 built from its tens and ones.
            Assert.All(new[] { first, next }, json => Assert.Matches($"^{(int)Zalvimex.Core.Decoders.Utilities.EventType.Basketball} \\d+:\\d\\d 42$",
                $"{json["EventId"]} {json["Clock"]} {json["HomeScoreTens"]}{json["HomeScoreOnes"]}"));
        }

        [Theory]
        [InlineData(false, "No Scoreboard Interface Found")]   // no port at all
        [InlineData(true, "Can't communicate with PIC")]        // a port where no PIC answers
        public void SlotWithoutAnInterfaceIsLeftDisabled(bool port, string logged)
        {
            var link = Link();
            // With no port, board is null; a using declaration on null skips the disposal.
            using var board = port ? ProgramProcess.StartStandIn("serial_scoreboard.py", $"--link {link} --silent") : null;
            using var program = new ProgramProcess(settings =>
            {
                Board(port ? link : "/nonexistent", initNeeded: true)(settings);
                settings.parms[0].scorelink_typ = ConfigData.BotOptions.ScoreLinkPlus.ToString();
            });

            ProgramProcess.WaitFor(() => program.ReadLog().Contains("Bot Configuration Ended"), "the configuration", 60);

            Assert.Contains(logged, program.ReadLog());
            // An interface type of 0 shows that no interface was recorded for the slot.
            Assert.Equal(0, program.ReadSettings().parms[0].interface_type);
        }

        [Fact]
        public void CaptureRecordsLinesInTheRecordingFormatUntilTheMaximumSize()
        {
            var link = Link();
            using var board = ProgramProcess.StartStandIn("serial_scoreboard.py", $"--link {link}");
            ConfigData.CancelToken ??= new CancellationTokenSource();
            ConfigData.settings = ProgramProcess.DefaultSettings(Board(link, initNeeded: false));
            // With a 600-byte limit, the capture ends itself after a few lines.
            ConfigData.settings.captureMaxByteSize = 600;
            var bot = new ConfigData.Bot();
            bot.Init();
            ConfigData.Bots = new List<ConfigData.Bot> { bot };
            bot.SERserialport = new SerialPort(link, 57600);
            bot.OpenSerialPort();
            bot.stream = bot.SERserialport.BaseStream;
            var parms = ConfigData.settings.parms[0];
            var client = new BOTClient("SER", new object[] { bot, parms }) { IsCapturing = true, CaptureStartDate = DateTime.UtcNow };
            // A background thread cannot keep the test process alive if the reader loop never
            // returns.
            var reader = new Thread(() => client.SERStart(0)) { IsBackground = true };
            reader.Start();

            ProgramProcess.WaitFor(() => !client.IsCapturing, "the capture to stop at its maximum size");
            // Disabling the slot is what is expected to end the reader loop; Join waits at most 5
            // seconds and its result is not checked.
            parms.enabled = false;
            reader.Join(5000);

            var recorded = client.CaptureBuilder.ToString();
            // The upper bound leaves room for the line that crosses the 600-byte limit to be kept
            // in full.
            Assert.InRange(recorded.Length, 600, 1200);
            Assert.All(recorded.Split("\r\n", StringSplitOptions.RemoveEmptyEntries),
                line => Assert.Matches(new Regex(@"^L(\d{6})T {0,14}\d+\.\d{3}D([0-9A-F]{2})+$"), line));
        }
    }
}
