/*
 * Starts the program as its own process and checks its web host, console menu, emulated game
 * output, WebSocket relay and handling of bad settings files. Emulate turns slot 0 into an
 * emulated bot 42, so its data appears on MQTT topics and page messages under that number. Each
 * test reads results only from outside the process: HTTP, WebSocket, MQTT, the console output, the
 * log or the settings file.
 */
using System.Net.WebSockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ScoreConnectIII.Tests
{
    public class StartTests
    {
        private static void Emulate(ConfigData.Settings settings)
        {
            settings.parms[0].enabled = true;
            settings.parms[0].emulate = true;
            settings.parms[0].botnumber = 42;
        }

        [Fact]
        public async Task HostServesTheStatusPageAndTheApiDescription()
        {
            using var program = new ProgramProcess();

            var page = await program.Http.GetStringAsync("/");
            var swagger = JObject.Parse(await program.Http.GetStringAsync("/swagger/v1/swagger.json"));

            Assert.Contains("Scoreboard data", page);
            Assert.Equal("Score Connect API V1", (string)swagger["info"]["title"]);
        }

        [Fact]
        public void ConsoleCommandsChangeAndSaveASetting()
        {
            using var program = new ProgramProcess();

            // The lines walk the console menu; "43=Lions" sets the field that the output lists as
            // 43 HOME_TEAMNAME, and "S" saves.
            foreach (var line in new[] { "1", "", "4", "0", "43=Lions", "", "S" })
                program.Type(line);

            ProgramProcess.WaitFor(() => program.ReadSettings().parms[0].home_teamname == "Lions", "the saved setting");
            // The output handlers append from other threads, so the list is read under the same
            // lock.
            lock (program.Output)
            {
                Assert.Contains(program.Output, l => l != null && l.StartsWith("SC |4.0.0.0|ScoreConnectIII|"));
                Assert.Contains(program.Output, l => l == "01 HARDWARE: ScoreConnectIII");
                Assert.Contains(program.Output, l => l == " 43 HOME_TEAMNAME: Lions");
            }
        }

        [Fact]
        public async Task EmulatedGameIsPublishedOnMqttAndLogged()
        {
            using var program = new ProgramProcess(Emulate);
            // The wildcard records every topic under bot/, so both the json and sbdata payloads of
            // bot 42 are kept.
            using var mqtt = await MqttRecorder.Subscribe("bot/#");

            var json = JObject.Parse(mqtt.WaitFor("bot/42/json"));

            Assert.Equal((int)Zalvimex.Core.Decoders.Utilities.EventType.Football, (int)json["EventId"]);
            Assert.StartsWith("02", mqtt.WaitFor("bot/42/sbdata"));
            ProgramProcess.WaitFor(() => program.ReadLog().Contains("Data Emulation: Data Emulation Started"), "the log line");
        }

        [Fact]
        public async Task PageClientReceivesTheEngineStatusAndScoreboardData()
        {
            using var program = new ProgramProcess(Emulate);
            using var page = new ClientWebSocket();
            await page.ConnectAsync(new Uri($"ws://127.0.0.1:{program.WebPort}/"), CancellationToken.None);

            // A status message carries its value as a JSON string, so bot 42's number appears
            // there with escaped quotes.
            var status = JObject.Parse(await ReceiveText(page, m => m.Contains("\"Status\"") && m.Contains("\\\"botnum\\\":42")));
            var sbdata = JObject.Parse(await ReceiveText(page, m => m.Contains("\"SBData\"")));

            Assert.Equal(42, (int)JObject.Parse((string)status["value"])["botnum"]);
            Assert.StartsWith("02", (string)sbdata["value"]);
        }

        [Fact]
        public async Task RelayPassesMessagesInQuickSuccessionToTheOtherClients()
        {
            using var program = new ProgramProcess();
            using var page = new ClientWebSocket();
            using var sender = new ClientWebSocket();
            await page.ConnectAsync(new Uri($"ws://127.0.0.1:{program.WebPort}/"), CancellationToken.None);
            await sender.ConnectAsync(new Uri($"ws://127.0.0.1:{program.WebPort}/"), CancellationToken.None);
            // About 1.5 MB in 500 messages, sent while the page is not reading, so the relay has
            // to hold back its sends.
            var sent = Enumerable.Range(0, 500).Select(i => $"message {i} " + new string('x', 3000)).ToList();

            // The page reads only after a second, so the relay's sends to it have to wait.
            var sending = Task.Run(async () =>
            {
                foreach (var message in sent)
                    await sender.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
            });
            await Task.Delay(1000);
            var received = new List<string>();
            var text = new StringBuilder();
            var buffer = new byte[8192];
            // If the last message never arrives, the receive throws after 30 seconds instead of
            // hanging.
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(30));
            // A message may come in several frames; the text is joined until EndOfMessage before
            // it is counted.
            while (received.LastOrDefault() != sent[^1])
            {
                var result = await page.ReceiveAsync(buffer, timeout.Token);
                text.Append(Encoding.UTF8.GetString(buffer, 0, result.Count));
                if (result.EndOfMessage)
                {
                    received.Add(text.ToString());
                    text.Clear();
                }
            }
            await sending;

            // Other traffic from the host is filtered out, and the relayed messages must arrive
            // complete and in order.
            Assert.Equal(sent, received.Where(m => m.StartsWith("message ")));
        }

        /// <summary>
        /// Tests each single received frame without joining fragments, and throws if nothing wanted
        /// comes within 15 seconds.
        /// </summary>
        private static async Task<string> ReceiveText(ClientWebSocket socket, Func<string, bool> wanted)
        {
            using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(15));
            var buffer = new byte[8192];
            while (true)
            {
                var result = await socket.ReceiveAsync(buffer, timeout.Token);
                var text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                if (wanted(text))
                    return text;
            }
        }

        [Theory]
        [InlineData("this is not json at all")]
        [InlineData("{\"slots\": 3, \"parms\": []}")]
        [InlineData("{}")]
        public void UnreadableOrForeignSettingsAreRegenerated(string text)
        {
            // The text is written as it is, and the program is then expected on its default web
            // port.
            using var program = new ProgramProcess(settingsText: text);

            ProgramProcess.WaitFor(() => program.ReadLog().Contains("Logger Started"), "the logger's first line");
            var settings = program.ReadSettings();
            // A rewritten file has one slot with default values, such as the visitor team name.
            Assert.Equal(1, settings.slots);
            Assert.Equal("Visitor", Assert.Single(settings.parms).visitor_teamname);
        }
    }
}
