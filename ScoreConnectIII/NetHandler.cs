/*
 * Runs a per-slot background loop that, every five seconds, opens a TCP connection to the cloud
 * bot server on port 1402 and streams that slot's data while conditions hold. Start binds the
 * slot's parameters and bot record, and each pass rechecks data, packet validity, raw mode and
 * emulation before calling SendDataToCloud. In MAC mode it sends a MAC handshake, stores the
 * expiry and bot number from the reply, then streams sbdata lines. In raw mode it sends a BOT
 * header and forwards the raw byte buffer. Stop clears Running and Connected, which the stream and
 * outer loops check.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using static ConfigData;
using static Util;

public class NetHandler
{
    private Parms _parms;
    private ConfigData.Bot _bot;
    private int _slot = 0;
    private Socket _clientSocket;
    private NetworkStream _ns;
    /// <summary>
    /// Fields of the last server reply split on '|': index 0 is the licence expiry, index 1 the bot
    /// number.
    /// </summary>
    string[] _resp;

    public bool Connected = false;
    private string _disconnectionReason;

    public bool Running = true;

    /// <summary>
    /// Every error is swallowed, so this can run after a failed connect, a partial setup or a
    /// second time without throwing.
    /// </summary>
    private void CloseStream()
    {
        try
        {
            if(_ns != null)
            {
                _ns.Close(100);
                _ns.Dispose();
                _ns = null;
            }
        }catch { }

        try
        {
            _clientSocket.Close();
        }catch { }
        Debug.Print("Cloud BotServer", "Stream connection closed");
    }

    public void Stop()
    {
        Running = false;
        Connected = false;
    }

    /// <summary>
    /// The slot arrives as a boxed int, and the cast sits outside the try, so a non-int argument
    /// throws here.
    /// </summary>
    public void Start(Object obj)
    {
        _slot = (int)obj;
        _parms = settings.parms[_slot];
        _bot = ConfigData.Bots[_slot];

        if (_bot.botnum >= 0)
            Debug.Print("Cloud BotServer", $"Thread Started for Bot: {_bot.botnum}");

        try
        {
            Running = true;
            while (!CancelToken.IsCancellationRequested && Running == true && settings.hasnetwork == 2)
            {
                // Parameters are re-read each pass so changed settings take effect on the next
                // connection.
                _parms = settings.parms[_slot];

                if (_parms.serial != string.Empty)
                {
                    // && binds tighter than ||, so emulate alone is enough. Otherwise Data must be
                    // true, plus either raw mode or a valid packet.
                    if (_bot.Data == true && (_parms.rawdatamode == true || (_parms.rawdatamode == false && _bot.ValidPacket == true)) || _parms.emulate == true)
                    {
                        SendDataToCloud();
                    }
                }
                Thread.Sleep(5000);
            }

            try
            {
                Connected = false;
                // Any exception from Release, such as the count already being at its maximum, is
                // ignored.
                try { _bot.SBData_Lock_Net.Release(); } catch { }
            }
            catch { }

            Thread.Sleep(5000);
        }
        catch (Exception ex)
        {
            if (ex.Message.ToLower() != "thread was being aborted.")
                Debug.Print("Cloud BotServer", "Thread Error: " + ex.Message);
            CloseStream();
            Thread.Sleep(5000);
        }
        // Clearing netthread marks the slot as having no running network thread.
        _bot.netthread = null;
    }

    private void SendDataToCloud()
    {
        Debug.Print("Cloud BotServer", "Starting Connection");
        try
        {
            _clientSocket = Util.ConnectSocket(Credentials.Cloud.BOTServer_Address, 1402);
            _ns = new NetworkStream(_clientSocket);
            // The first reply may take up to 60 s. After it arrives, the reply loop switches reads
            // to no timeout.
            _ns.ReadTimeout = 60000;
            _ns.WriteTimeout = 5000;
            Connected = true;

            if (_parms.rawdatamode == true)
                SendBotDataToCloud();
            else
                SendMacDataToCloud();
        }
        catch (Exception ex)
        {
            Debug.Print("Cloud BotServer", "NetHandler.SendDataToCloud Error: " + ex.Message);
        }
        Debug.Print("Cloud BotServer", "Closing Connection");
        Thread.Sleep(5000);
        CloseStream();
    }

    private void SendMacDataToCloud()
    {
        // Emulation always reports code 2 instead of the configured sbcode.
        int code = _parms.emulate == true ? 2 : _parms.sbcode;
        string buffer = string.Empty;

        buffer = "MAC" + _parms.serial + "|" + settings.version;

        buffer += "|SBDATA|0|0|0|" +
                _parms.sbvendor.ToString() + "|" + code.ToString();

        Debug.Print("Cloud BotServer", "Connection Message: " + buffer);
        Byte[] pdata = Encoding.UTF8.GetBytes(buffer);   // Encode the data

        _ns.Write(pdata, 0, pdata.Length);             // Write packet now
        Thread.Sleep(1000);

        // StreamData sets Connected to false when it returns, so this loop handles the handshake
        // reply once per connection.
        while (Connected == true && _parms.rawdatamode == false)
        {
            Byte[] data = new byte[128];
            int recv = _ns.Read(data, 0, data.Length);
            // Read returning 0 means the server closed the connection.
            if (recv <= 0)
            {
                Debug.Print("Cloud BotServer", "Cloud Server Dropped us");
                Connected = false;
            }
            else
            {
                // Only the first reply changes the value. For example, 60000 becomes -1, and -1
                // then stays -1.
                _ns.ReadTimeout = _ns.ReadTimeout > 0 ? -1 : _ns.ReadTimeout;

                String resp = System.Text.Encoding.UTF8.GetString(data, 0, recv);
                resp = Util.RemoveSpecialCharacters(resp);

                _resp = resp.Split('|');

                Debug.Print("Cloud BotServer", "Response: BOT=" + _resp[1] + " EXP=" + _resp[0]);

                _parms.licenseexp = _resp[0];
                _parms.botnumber = Util.ival(_resp[1]);

                // Persists the expiry and bot number just received.
                WriteSettings();

                StreamData(StreamMacCommand);
            }
        }
    }

    private void SendBotDataToCloud()
    {
        string buffer = string.Empty;
        // The bot number is padded to five digits, so bot 42 gives "BOT00042".
        buffer= ConnectionTypes.BOT.ToString() + _parms.botnumber.ToString("D5");

        _ns.ReadTimeout = -1;
        Debug.Print("Cloud BotServer", "Connection Message: " + buffer);
        Byte[] pdata = Encoding.UTF8.GetBytes(buffer);   // Encode the data
        _ns.Write(pdata, 0, pdata.Length);             // Write packet now

        Thread.Sleep(1000);

        StreamData(StreamBotCommand);
    }

    /// <summary>
    /// The action runs repeatedly until it returns true or a loop condition fails. Either way the
    /// cloud flag is cleared and the connection closed.
    /// </summary>
    private void StreamData(Func<bool> action)
    {
        try
        {
            Debug.Print("Cloud BotServer", $"Stream for bot {_bot.botnum} Started");
            _bot.cloud = true;

            while (!CancelToken.IsCancellationRequested && Running == true && Connected == true && _ns.CanWrite && _bot.Data == true &&
                    (_parms.rawdatamode == true || (_parms.rawdatamode == false && _bot.ValidPacket == true)))
            {
                if(action())
                    break;
            }

            Debug.Print("Cloud BotServer", "Stream stopped");
        }
        catch (Exception ex)
        {
            Debug.Print("Cloud BotServer", "NetHanlder.StreamData Error: " + ex.Message);
        }
        _bot.cloud = false;
        Connected = false;
        CloseStream();
    }

    bool StreamMacCommand()
    {
        // Each send waits at most 2 s on the net semaphore.
        _bot.SBData_Lock_Net.Wait(2000);
        
        StringBuilder sb = new StringBuilder();
        sb.Append(new string(_bot.sbdata));
        sb.Append('\n');

        string data = sb.ToString();
        Byte[] pdata = Encoding.UTF8.GetBytes(data);
        if (pdata.Length > 0)
            _ns.Write(pdata, 0, pdata.Length);

        // Returns true once raw mode is switched on, ending the MAC stream.
        return _parms.rawdatamode;
    }

    bool StreamBotCommand()
    {
        lock (_bot.rawDataBufferLock)
        {
            byte[] pdata = _bot.rawDataBuffer.ToArray();
            // Buffers of 64 bytes or fewer are left to grow and are sent on a later pass.
            if (pdata.Length > 64)
            {
                _ns.Write(pdata, 0, pdata.Length);
                _bot.rawDataBuffer.Clear();
            }
        }
        // Returns true once raw mode is switched off, ending the raw stream.
        return !_parms.rawdatamode;
    }
}
