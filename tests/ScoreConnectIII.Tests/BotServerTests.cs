/*
 * Drives the program's bot server on TCP port 1402, with slot 0 either emulated or fed by a
 * connected box. Two-letter commands go out and STX...ETX frames are read back. The uplink tests
 * also start cloud_bot_server.py, which records what it receives to a file for the asserts.
 */
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ScoreConnectIII.Tests
{
    public class BotServerTests
    {
        private const char STX = (char)2, ETX = (char)3;

        /// <summary>
        /// Tests using this wait for "Data Emulation Started" in the log before sending commands.
        /// </summary>
        private static void Emulate(ConfigData.Settings settings)
        {
            settings.parms[0].enabled = true;
            settings.parms[0].emulate = true;
            settings.parms[0].botnumber = 42;
        }

        /// <summary>A slot whose data come from a networked box decoding ZalviMex basketball.</summary>
        private static void Box(ConfigData.Settings settings)
        {
            settings.parms[0].enabled = true;
            settings.parms[0].botnumber = 42;
            settings.parms[0].sbvendor = 0;
            // Slot 0 decodes ZalviMex basketball bytes from whichever box claims bot 42.
            settings.parms[0].sbcode = (int)Zalvimex.Core.Entities.VendorSport.ZalvimexSBData_Basketball;
        }

        internal sealed class Connection : IDisposable
        {
            private readonly TcpClient _client = new TcpClient();
            private readonly StringBuilder _received = new StringBuilder();

            public Connection(string address = "127.0.0.1")
            {
                // WaitFor retries the connect every 200 ms for up to 30 s, swallowing refusals,
                // because the server may not be listening yet.
                ProgramProcess.WaitFor(() => { _client.Connect(address, 1402); return true; }, "the bot server");
                // Without this, a missing frame would hang Frame forever; with it, the read throws
                // an IOException after 15 s.
                _client.ReceiveTimeout = 15000;
            }

            /// <summary>
            /// Text goes out as ASCII exactly as given, with no framing added.
            /// </summary>
            public void Send(string text) => _client.GetStream().Write(Encoding.ASCII.GetBytes(text));

            /// <summary>The next STX...ETX frame.</summary>
            public string Frame()
            {
                while (true)
                {
                    var text = _received.ToString();
                    // The ETX search starts at the STX (or at 0 when there is none), so an earlier
                    // ETX is skipped. For example, with "x", ETX, STX, "OK", ETX in the buffer,
                    // start is 2 and end is 5, and "OK" is returned.
                    int start = text.IndexOf(STX), end = text.IndexOf(ETX, Math.Max(start, 0));
                    if (start >= 0 && end > start)
                    {
                        // Drops everything through the ETX, including junk before the STX, and
                        // keeps any later bytes for the next call.
                        _received.Remove(0, end + 1);
                        return text.Substring(start + 1, end - start - 1);
                    }
                    var buffer = new byte[4096];
                    var count = _client.GetStream().Read(buffer);
                    // A zero-byte read means the server closed the connection before a whole frame
                    // arrived.
                    if (count == 0)
                        throw new IOException("closed");
                    // A frame split across reads is completed on a later pass of the loop.
                    _received.Append(Encoding.ASCII.GetString(buffer, 0, count));
                }
            }

            /// <summary>True when the server closes the connection within the time given.</summary>
            public bool ClosedWithin(int milliseconds)
            {
                // The new timeout stays in force for any later read on this connection.
                _client.ReceiveTimeout = milliseconds;
                try
                {
                    // Only an orderly close, a zero-byte read, gives true; incoming data gives
                    // false.
                    return _client.GetStream().Read(new byte[4096]) == 0;
                }
                catch (IOException)
                {
                    // A timed-out read shows up as an IOException, meaning the connection is still
                    // open.
                    return false;
                }
            }

            public void Dispose() => _client.Dispose();
        }

        [Fact]
        public void InfoCommandsAnswerInTheirFramesAndExCloses()
        {
            using var program = new ProgramProcess(Emulate);
            using var connection = new Connection();
            ProgramProcess.WaitFor(() => program.ReadLog().Contains("Data Emulation Started"), "the emulated slot");

            connection.Send("CV");
            Assert.Equal("OK|||", connection.Frame());
            connection.Send("GT");
            // The "0,42" part carries the emulated slot's bot number, 42.
            Assert.Equal("License Valid|1|1|00000|||||||||0,42|1|1|1||||", connection.Frame());
            connection.Send("CN");
            Assert.Equal("|", connection.Frame());
            connection.Send("FB");
            // FB is answered with an empty frame: STX followed directly by ETX.
            Assert.Equal("", connection.Frame());
            connection.Send("EX");
            Assert.True(connection.ClosedWithin(5000));

            // A fresh connection after EX shows that EX closed only its own connection, not the
            // server.
            using var ping = new Connection();
            ping.Send("PG");
            Assert.StartsWith("|", ping.Frame());
            Assert.True(ping.ClosedWithin(5000));
        }

        [Fact]
        public void StreamCommandsSendTheSlotsDataAsItChanges()
        {
            using var program = new ProgramProcess(Emulate);
            using var raw = new Connection();
            using var xml = new Connection();
            using var json = new Connection();
            ProgramProcess.WaitFor(() => program.ReadLog().Contains("Data Emulation Started"), "the emulated slot");

            raw.Send("ST00000");
            xml.Send("XB00000");
            json.Send("JB00042");

            var first = raw.Frame();
            string second;
            // Skips repeats until the frame changes, showing data is sent as the emulation moves.
            // The loop is bounded only by the 15 s receive timeout.
            do second = raw.Frame(); while (second == first);
            // Each raw ST frame is 150 characters and begins with "02".
            Assert.Equal(150, second.Length);
            Assert.StartsWith("02", second);
            Assert.StartsWith("<", xml.Frame());
            Assert.NotNull(JObject.Parse(json.Frame()));
        }

        [Fact]
        public async Task BoxBytesAreDecodedOnItsSlot()
        {
            using var program = new ProgramProcess(Box);
            // Subscribing before the box sends ensures no message is missed; the recorder keeps
            // only the last payload per topic.
            using var mqtt = await MqttRecorder.Subscribe("bot/42/#");
            using var box = new Connection();

            // The bot number claimed here must match the 42 set by Box for the slot to take the
            // box.
            box.Send("BOT00042");
            ProgramProcess.WaitFor(() => program.ReadLog().Contains("BOT 42 from IP Address"), "the box to be taken");
            var frame = Encoding.ASCII.GetString(DecoderTests.ZalvimexFrame((0, "03"), (2, "0512"), (10, " 77"), (117, ":")));
            for (var i = 0; i < 3; i++)
                box.Send(frame);

            var json = JObject.Parse(mqtt.WaitFor("bot/42/json"));
            var sbdata = mqtt.WaitFor("bot/42/sbdata");

            // Tens and ones are joined as text, so "1" and "2" give "12".
            Assert.Equal(("5", "12", "77"), ((string)json["ClockMinutesOnes"], $"{json["ClockSecondTens"]}{json["ClockSecondOnes"]}", $"{json["HomeScoreTens"]}{json["HomeScoreOnes"]}"));
            // The start of the sbdata payload is expected to appear on the web page at "/".
            Assert.Contains(sbdata.Substring(0, 40), await program.Http.GetStringAsync("/"));
        }

        [Fact]
        public void UnknownCommandIsIgnoredAndUnknownBotIsDropped()
        {
            using var program = new ProgramProcess(Box);
            using var connection = new Connection();
            using var stranger = new Connection();

            connection.Send("ZZ");
            Assert.False(connection.ClosedWithin(1500));
            connection.Send("CV");
            Assert.Equal("OK|||", connection.Frame());

            stranger.Send("BOT99999");
            // No slot has bot 99999 (Box sets 42), so the server is expected to drop the
            // connection within 8 s.
            Assert.True(stranger.ClosedWithin(8000));
        }

        /// <summary>
        /// The program with the cloud uplink on for slot 0, the cloud stand-in recording what it
        /// gets; the program's own bot server moves to 127.0.0.1, the cloud keeping 127.0.0.2.
        /// </summary>
        private static (ProgramProcess, ProgramProcess.StandIn) WithCloud(string record, Action<ConfigData.Settings> slot)
        {
            // StartStandIn returns only after the script's first line on standard error, so it is
            // ready before the program starts.
            var cloud = ProgramProcess.StartStandIn("cloud_bot_server.py", $"--record {record}");
            return (new ProgramProcess(settings =>
            {
                slot(settings);
                settings.hasnetwork = 2;
                // This serial comes back at the cloud in the first recorded line, after "MAC".
                settings.parms[0].serial = "0000ABCD1234";
            }, environment: new Dictionary<string, string> { ["BotServerListenAddress"] = "127.0.0.1" }), cloud);
        }

        [Fact]
        public void UplinkIntroducesTheSlotStoresItsBotNumberAndStreamsSbdata()
        {
            var record = Path.GetTempFileName();
            var (program, cloud) = WithCloud(record, Emulate);
            using (program)
            using (cloud)
            {
                // More than two pieces after splitting on newlines means at least two complete
                // lines were recorded; for example, "a\nb\n" splits into 3.
                ProgramProcess.WaitFor(() => File.ReadAllText(record).Split('\n').Length > 2, "the uplink's data at the cloud");

                var lines = File.ReadAllText(record).Split('\n');
                Assert.StartsWith("MAC0000ABCD1234|4.0.0.0|SBDATA|0|0|0|1|2", lines[0]);
                // The second line is a 150-character sbdata frame, the same length as ST frames.
                Assert.Equal(150, lines[1].Length);
                // The program writes the bot number the cloud gave into settings.json, which
                // ReadSettings reads fresh on each poll.
                ProgramProcess.WaitFor(() => program.ReadSettings().parms[0].botnumber == 12345, "the bot number the cloud gave");
                Assert.Equal("01/01/2000", program.ReadSettings().parms[0].licenseexp);
            }
        }

        [Fact]
        public void RawUplinkSendsTheBotNumberThenTheBoxBytes()
        {
            var record = Path.GetTempFileName();
            var (program, cloud) = WithCloud(record, settings =>
            {
                Box(settings);
                settings.parms[0].rawdatamode = true;
            });
            using (program)
            using (cloud)
            using (var box = new Connection())
            {
                box.Send("BOT00042");
                ProgramProcess.WaitFor(() => program.ReadLog().Contains("BOT 42 from IP Address"), "the box to be taken");

                // The 80 R bytes are sent again on every poll until they reach the record, with
                // 500 ms sleeps inside WaitFor's 30 s limit.
                ProgramProcess.WaitFor(() =>
                {
                    box.Send(new string('R', 80));
                    Thread.Sleep(500);
                    return File.ReadAllText(record).Contains("RRRR");
                }, "the raw bytes at the cloud");

                // In raw mode the uplink first sends BOT plus the bot number, then the box bytes
                // unchanged.
                Assert.StartsWith("BOT00042RRRR", File.ReadAllText(record));
            }
        }
    }
}
