using System.IO.Ports;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The ScoreLinkII board: its PIC chip, reached over Stream (a serial port, or the box's own
/// connection back on 1402), and the web API of its network chip (JSON posted to
/// http://&lt;address&gt;/api with the ScoreLinkII credentials). Every reply of the web API carries
/// a "status": "ok", "rebooting", "in_progress" or "complete".
/// </summary>
public static class ScoreLinkII
{
    public static Stream Stream;

    private static readonly HttpClient _http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

    public enum Xpico240Pins { GPIO12, GPIO14, GPIO15 }
    public enum Xpico240PinStates { Open }
    public enum Xpico240PinDirections { Read }

    public static class UpdStat
    {
        public const string inProgress = "in_progress";
        public const string complete = "complete";
    }

    #region PIC

    /// <summary>
    /// Sends a setting and reads it back with its two-character prefix and '?', up to five times.
    /// Returns the attempts left when the readback matched, 0 when it never did.
    /// </summary>
    public static int PICComm(string topic, string cmd) => SendVerified(topic, cmd, cmd[..2]);

    /// <summary>
    /// A switch (>Mn...) is read back by its three-character prefix, one switch at a time.
    /// </summary>
    public static int PICSwitch(string topic, string cmd) => SendVerified(topic, cmd, cmd[..3]);

    private static int SendVerified(string topic, string cmd, string prefix)
    {
        var sent = Util.RemoveSpecialCharacters(cmd);
        for (var left = 5; left > 0; left--)
        {
            Util.Send_Command(Stream, cmd, 256, 500, false);
            var back = Util.RemoveSpecialCharacters(Encoding.UTF8.GetString(Util.Send_Command(Stream, prefix + "?" + (char)13, 256, 500, false)));
            if (back == sent)
            {
                Util.Debug.Print(topic, "PIC Command " + sent + " verified");
                return left;
            }
            Thread.Sleep(100);
        }
        Util.Debug.Print(topic, "PIC Command " + sent + " failed");
        return 0;
    }

    /// <summary>
    /// Sends a query and returns the PIC's reply without control characters.
    /// </summary>
    public static string PICComm(string topic, string cmd, bool log)
    {
        var reply = Util.RemoveSpecialCharacters(Encoding.UTF8.GetString(Util.Send_Command(Stream, cmd, 256, 500, false)));
        if (log)
            Util.Debug.Print(topic, Util.RemoveSpecialCharacters(cmd) + " " + reply);
        return reply;
    }

    /// <summary>
    /// Sets the PIC's decoding (>D). Serial decoding ("S") needs PIC firmware 1.1 or later; an
    /// older PIC keeps standard decoding.
    /// </summary>
    public static void SLIIAndSLPSetPicDecoding(string topic, string picDecode, string picVersion)
    {
        if (picDecode == "S" && Util.xval(picVersion) < 1.1)
        {
            Util.Debug.Print(topic, "PIC version " + picVersion + " can't do serial decoding");
            picDecode = "0";
        }
        PICComm(topic, ">D" + picDecode + (char)13);
    }

    /// <summary>
    /// Drops whatever the stream holds, so the next reply read is the answer to the next command.
    /// </summary>
    public static void FlushData(Stream stream) => Util.Send_Command(stream, "", 1024, 50, false);

    /// <summary>
    /// Command mode makes the PIC answer commands instead of passing the scoreboard's data. The
    /// ScoreLinkPlus board drives its command-mode pin; a network box does it with GPIO15 of its
    /// network chip; a board on a serial port takes >C1 / >C0.
    /// </summary>
    public static void EnterPICCmdMode(string address) => SetPICCmdMode(address, true);

    public static void ExitPICCmdMode(string address) => SetPICCmdMode(address, false);

    private static void SetPICCmdMode(string address, bool on)
    {
        if (ConfigData.settings.hardware == ConfigData.HardWareOptions.PiBot.ToString() && ScoreLinkPi.ScoreLinkPi.IsHardWareScoreLinkPi())
        {
            if (ScoreLinkPi.ScoreLinkPi.CommandModePinController == null)
                ScoreLinkPi.ScoreLinkPi.InitGpioPins();
            if (on)
                ScoreLinkPi.ScoreLinkPi.SetPicToCommandMode();
            else
                ScoreLinkPi.ScoreLinkPi.OutPicCommandMode();
        }
        else if (address != null && address.Length > 4)
        {
            WebCall(address, JsonConvert.SerializeObject(new GpioRoot(Xpico240Pins.GPIO15.ToString(),
                Xpico240PinStates.Open.ToString(), Xpico240PinDirections.Read.ToString(), on ? "0" : "1")));
        }
        else
        {
            Util.Send_Command(Stream, ">C" + (on ? "1" : "0") + (char)13, 256, 250, false);
        }
    }

    /// <summary>
    /// The settings' serial_port when it exists, then the serial ports the system lists; the
    /// built-in /dev/ttyS ports are left out.
    /// </summary>
    public static List<string> ComPortNames() =>
        new[] { ConfigData.settings.serial_port }.Where(File.Exists)
            .Concat(SerialPort.GetPortNames().Where(p => !p.StartsWith("/dev/ttyS")).OrderBy(p => p)).ToList();

    #endregion

    #region Network chip web API

    /// <summary>
    /// Posts one request; returns the reply's body, or "" when the box can't be reached.
    /// </summary>
    public static string WebCall(string address, string json)
    {
        try
        {
            var request = new HttpRequestMessage(HttpMethod.Post, $"http://{address}/api")
            {
                Content = new StringContent(json, Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(Credentials.ScoreLinkII.user + ":" + Credentials.ScoreLinkII.password)));
            using var response = _http.Send(request);
            return response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result : "";
        }
        catch (Exception ex)
        {
            Util.Debug.Print("Bot Configuration", "ScoreLinkII web call to " + address + " failed: " + ex.Message);
            return "";
        }
    }

    private static string Status(string response)
    {
        try
        {
            return (string)JObject.Parse(response)["status"] ?? "";
        }
        catch
        {
            return "";
        }
    }

    public static bool IsValid(string response) => Status(response) == "ok";

    public static bool IsRebooting(string response) => Status(response) == "rebooting";

    public static bool IsUpdateComplete(string address) =>
        Status(WebCall(address, JsonConvert.SerializeObject(new { command = "update_status" }))) == UpdStat.complete;

    public static string GetVersionDetail(string address)
    {
        try
        {
            return (string)JObject.Parse(WebCall(address, JsonConvert.SerializeObject(new { command = "version" })))["version"] ?? "";
        }
        catch
        {
            return "";
        }
    }

    public static string GetReport() => JsonConvert.SerializeObject(new { command = "report" });

    public static string Reboot() => JsonConvert.SerializeObject(new { command = "reboot" });

    public static string SetPrimaryServer(string host, int port, string backupHost, int backupPort) =>
        JsonConvert.SerializeObject(new { command = "server", primary = new { host, port }, backup = new { host = backupHost, port = backupPort } });

    public static string SetSerial(string baud, string mode, string delay, string startChar, string stopChar) =>
        JsonConvert.SerializeObject(new { command = "serial", baud, mode, delay, start_char = startChar, stop_char = stopChar });

    public static string UpdateFirmware(string address, string start, string url, string reboot) =>
        JsonConvert.SerializeObject(new { command = "update_firmware", address, start, url, reboot });

    public class SaveSettings
    {
        public string command = "save";
    }

    public class Gpio
    {
        public string name;
        public string state;
        public string direction;
        public string value;

        public Gpio(string name, string state, string direction, string value)
        {
            this.name = name;
            this.state = state;
            this.direction = direction;
            this.value = value;
        }
    }

    public class GpioRoot
    {
        public string command = "gpio";
        public List<Gpio> gpio;

        public GpioRoot(string name, string state, string direction, string value)
        {
            gpio = new List<Gpio> { new Gpio(name, state, direction, value) };
        }
    }

    public class ReportRoot
    {
        public string bot_id;
    }

    #endregion
}
