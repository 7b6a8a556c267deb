using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json;

/// <summary>
/// The older ScoreLink box: one JSON session at a time on its TCP port 10001. The session opens
/// with the xPico password; each command is one JSON line and gets one JSON line back.
/// </summary>
public static class ScoreLink
{
    public const int JsonPort = 10001;

    private static TcpClient _client;
    private static StreamReader _reader;
    private static StreamWriter _writer;

    /// <summary>
    /// Returns 0 when the box accepted the password, -1 otherwise. With retry, a refused
    /// connection is tried twice more a second apart; with log, the outcome is logged.
    /// </summary>
    public static int OpenJSON(string address, string password, bool retry, bool log)
    {
        for (var attempt = retry ? 3 : 1; attempt > 0; attempt--)
        {
            try
            {
                Close();
                _client = new TcpClient(address, JsonPort);
                var stream = _client.GetStream();
                _reader = new StreamReader(stream, Encoding.UTF8);
                _writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
                if (Send(JsonConvert.SerializeObject(new { password }), 10).Contains("\"ok\""))
                {
                    if (log) Util.Debug.Print("Bot Configuration", "ScoreLink session open at " + address);
                    return 0;
                }
                Close();
                break;
            }
            catch (Exception ex)
            {
                if (log) Util.Debug.Print("Bot Configuration", "ScoreLink session at " + address + " failed: " + ex.Message);
                Thread.Sleep(1000);
            }
        }
        return -1;
    }

    /// <summary>
    /// Sends one command and waits up to timeout seconds for its reply; "" when none came.
    /// </summary>
    public static string Send(string cmd, int timeout)
    {
        try
        {
            _client.ReceiveTimeout = timeout * 1000;
            _writer.WriteLine(cmd);
            return _reader.ReadLine() ?? "";
        }
        catch
        {
            return "";
        }
    }

    public static void CloseJSON()
    {
        if (_client != null)
            Send(JsonConvert.SerializeObject(new { command = "close" }), 2);
        Close();
    }

    public static void Close()
    {
        _client?.Dispose();
        _client = null;
    }

    /// <summary>
    /// Drops whatever the stream holds.
    /// </summary>
    public static void Flush(Stream stream) => ScoreLinkII.FlushData(stream);

    // The session's commands are those of the ScoreLinkII web API.
    public static string Reboot() => ScoreLinkII.Reboot();

    public static string SetPrimaryServer(string host, int port, string backupHost, int backupPort) =>
        ScoreLinkII.SetPrimaryServer(host, port, backupHost, backupPort);

    public static string SetSerial(string baud, string mode, string delay, string startChar, string stopChar) =>
        ScoreLinkII.SetSerial(baud, mode, delay, startChar, stopChar);

    public static string SetSerial(string intMode, string baud, string mode, string delay, string startChar, string stopChar) =>
        JsonConvert.SerializeObject(new { command = "serial", int_mode = intMode, baud, mode, delay, start_char = startChar, stop_char = stopChar });

    public static ReportRoot DoReport() =>
        JsonConvert.DeserializeObject<ReportRoot>(Send(JsonConvert.SerializeObject(new { command = "report" }), 10)) ?? new ReportRoot();

    public class Report
    {
        public string device_type;
        public string firmware_version;
    }

    public class ReportRoot
    {
        public Report report = new Report();
        public string serial_num;
    }
}
