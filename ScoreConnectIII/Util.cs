using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using Utils;
using Decoders = Zalvimex.Core.Decoders.Utilities;

/// <summary>
/// The engine's helpers. Most hand on to the decoder library's Util, which holds the same
/// members under fuller names.
/// </summary>
public static class Util
{
    /// <summary>
    /// Log lines: each goes to the day's log file and to the web page through Logger.
    /// </summary>
    public static class Debug
    {
        public static void Print(string message) => Logger.WriteLog(-1, message);

        public static void Print(string topic, string message) => Logger.WriteLog(-1, topic + ": " + message);

        public static void Print(int slot, string message) => Logger.WriteLog(slot, message);
    }

    public static class HexDateTime12
    {
        public static string DateTimeToHex(DateTime dt) => Decoders.HexDateTime12.DateTimeToHex(dt);

        public static DateTime HexToDateTime(string hex) => Decoders.HexDateTime12.HexToDateTime(hex);
    }

    public static string concat(char[] c, int start, int end) => Decoders.Util.Concat(c, start, end);
    public static string concatSLZ(char[] c, int start, int end) => Decoders.Util.ConcatSLZ(c, start, end);
    public static int find(byte[] buff, byte b) => Decoders.Util.Find(buff, b);
    public static int ival(string s) => Decoders.Util.StringToInt(s);
    public static int ival(char c) => Decoders.Util.CharToInt(c);
    public static byte bval(string s) => Decoders.Util.StringToByte(s);
    public static double xval(string s) => Decoders.Util.StringToDouble(s);
    public static string Spaces(int n) => Decoders.Util.Spaces(n);
    public static string FST(int n) => Decoders.Util.FST(n);
    public static bool ToBool(byte i) => Decoders.Util.ToBool(i);
    public static bool ToBool(string s) => Decoders.Util.ToBool(s);
    public static int BoolToInt(bool b) => Decoders.Util.BoolToInt(b);
    public static string BoolToIntString(bool b) => Decoders.Util.BoolToIntString(b);
    public static string RemoveSpecialCharacters(string s) => Decoders.Util.RemoveSpecialCharacters(s);
    public static string TODash(int to) => Decoders.Util.TODash(to);
    public static string TOSport(int i) => Decoders.Util.TOSport(i);

    public static bool Send_Command(Stream stream, string cmd, string expect, int tries) => Decoders.Util.Send_Command(stream, cmd, expect, tries);
    public static byte[] Send_Command(Stream stream, string cmd, int buffer_size, int timeout, bool continuous) => Decoders.Util.Send_Command(stream, cmd, buffer_size, timeout, continuous);
    public static bool AT_CommandMode(Stream stream) => Decoders.Util.AT_CommandMode(stream);
    public static void Radio_Reset(Stream stream) => Decoders.Util.Radio_Reset(stream);
    public static bool Radio_EnterCommandMode(Stream stream) => Decoders.Util.Radio_EnterCommandMode(stream);
    public static byte[] Radio_ReadIRAM(Stream stream, byte addr, byte len) => Decoders.Util.Radio_ReadIRAM(stream, addr, len);
    /// <summary>The radio's EEPROM read (CC C0 address length).</summary>
    public static byte[] Radio_Read_EEPROM_Address(Stream stream, byte addr, byte len) => Decoders.Util.Radio_Read(stream, addr, len);
    public static void Radio_SetChan(Stream stream, byte val) => Decoders.Util.Radio_SetChan(stream, val);
    public static void Radio_SetSysID(Stream stream, byte val) => Decoders.Util.Radio_SetSysID(stream, val);
    public static void Radio_SetAnt(Stream stream, byte ant) => Decoders.Util.Radio_SetAnt(stream, ant);

    /// <summary>
    /// Change detection: equal sports give equal codes. The time stamp is left out, since the
    /// decoders stamp every packet.
    /// </summary>
    public static int GetIntHashCode(Zalvimex.Core.Decoders.Contracts.Sport sport)
    {
        var json = JObject.FromObject(sport);
        json.Remove(nameof(sport.TimeStamp));
        return json.ToString(Newtonsoft.Json.Formatting.None).GetHashCode();
    }

    /// <summary>
    /// One raw-data line in the recording format: L and the byte count, T and the seconds since the
    /// window started, D and the bytes in hex.
    /// </summary>
    public static string GetRawDataFormat(byte[] buffer, int commandSize, DateTime windowStart)
    {
        var bytes = buffer.Take(commandSize).ToArray();
        var elapsed = (DateTime.UtcNow - windowStart).TotalSeconds.ToString("F3");
        return "L" + bytes.Length.ToString("D6") + "T" + Spaces(15 - elapsed.Length) + elapsed + "D" + Convert.ToHexString(bytes);
    }

    public static Socket ConnectSocket(string host, int port)
    {
        var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        socket.Connect(host, port);
        return socket;
    }

    /// <summary>
    /// Sends one line to the SiLabs receiver's command line until its reply holds the expected
    /// text.
    /// </summary>
    private static bool SiLabsCommand(Stream stream, string command, string expected)
    {
        for (var i = 0; i < SiLabsConstants.MAX_ITERATIONS; i++)
        {
            var reply = Encoding.ASCII.GetString(Send_Command(stream, command, 256, SiLabsConstants.ITERATION_DELAY_IN_MS, false));
            if (reply.Contains(expected))
                return true;
            Thread.Sleep(SiLabsConstants.ITERATION_DELAY_IN_MS);
        }
        Debug.Print("Bot Configuration", "SiLabs receiver did not answer " + command.Trim());
        return false;
    }

    public static bool CheckSiLabsRadio(Stream stream) =>
        SiLabsCommand(stream, SiLabsConstants.RECEIVER_INFORMATION_COMMAND, SiLabsConstants.INFORMATION_COMMAND_ANSWER_INCOMPLETE);

    /// <summary>
    /// Stops inbound data, sets the radio's physical layer (ZigBee for the SilabsZigBee interface,
    /// whose code is 5) and its channel, then starts inbound data again.
    /// </summary>
    public static bool ConfigureSiLabsRadioInBoundData(Stream stream, string channel, int interfaceType)
    {
        var phy = interfaceType == 5 ? SiLabsConstants.Phy_options.ZigBee : SiLabsConstants.Phy_options.Custom;
        return SiLabsCommand(stream, SiLabsConstants.STOP_INBOUND_WIRELESS_DATA_COMMAND, SiLabsConstants.STOP_INBOUND_WIRELESS_DATA_COMMAND_ANSWER_INCOMPLETE)
            && SiLabsCommand(stream, SiLabsConstants.SET_WIRELESS_PHY_COMMAND + (int)phy + SiLabsConstants.END_OF_LINE, SiLabsConstants.SET_WIRELESS_PHY_COMMAND_ANSWER_INCOMPLETE)
            && SiLabsCommand(stream, SiLabsConstants.SET_WIRELESS_CHANNEL_COMMAND + channel + SiLabsConstants.END_OF_LINE, SiLabsConstants.SET_WIRELESS_CHANNEL_COMMAND_ANSWER_INCOMPLETE)
            && SiLabsCommand(stream, SiLabsConstants.START_INBOUND_WIRELESS_DATA_COMMAND, SiLabsConstants.START_INBOUND_WIRELESS_DATA_COMMAND_ANSWER_INCOMPLETE);
    }
}
