/*
 * Finds network adapters and scans them for bots over UDP, then talks to a single device over TCP.
 * FindNics lists IPv4 adapters that are up. Discover broadcasts a probe on each adapter's subnet
 * and collects replies on a background thread. DiscoverDevices rebuilds settings.devices from
 * fixed USB or PiBot entries plus whatever Discover reports. ReadSetup and WriteSetup each open a
 * short TCP connection to port 30718 for one setup record. OpenTCP, ReadTCP, WriteTCP and CloseTCP
 * instead share one static connection, so OpenTCP must succeed before the others are used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Text;
using static Util;
using Newtonsoft.Json;
using static ConfigData;
using System.Runtime.InteropServices;

public static class BOTDiscovery
{
    /// <summary>
    /// Shared connection used by ReadTCP and WriteTCP; set by OpenTCP and released by CloseTCP.
    /// </summary>
    private static TcpClient _client;
    private static NetworkStream _stream;

    /// <summary>
    /// Any exception, including one partway through, is caught and printed, and the adapters
    /// gathered so far are still returned.
    /// </summary>
    public static List<NicInfo> FindNics()
    {
        List<NicInfo> nics = new List<NicInfo>();

        try
        {
            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nif in interfaces)
            {
                if (nif.OperationalStatus == OperationalStatus.Up)
                {
                    // Only Wi-Fi and Ethernet adapters are kept; loopback, tunnel and other types
                    // are skipped even when up.
                    if (nif.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 || nif.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        NicInfo nic = new NicInfo();
                        nic.name = nif.Name;
                        nic.type = nif.NetworkInterfaceType.ToString();
                        // Takes the first IPv4 unicast address with its mask and ignores the rest;
                        // an adapter with no IPv4 address is still added, with address and subnet
                        // unset.
                        foreach (UnicastIPAddressInformation ip in nif.GetIPProperties().UnicastAddresses)
                        {
                            if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                nic.address = ip.Address.ToString();
                                nic.subnet = ip.IPv4Mask.ToString();
                                break;
                            }
                        }
                        // First IPv4 gateway only, left unset when the adapter has none.
                        foreach (GatewayIPAddressInformation gateway in nif.GetIPProperties().GatewayAddresses)
                        {
                            if (gateway.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                nic.gateway = gateway.Address.ToString();
                                break;
                            }
                        }
                        nics.Add(nic);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Print("Find Network Adapters error: " + ex.Message);
        }
        return nics;
    }

    private static string GetBroadcastAddress(string address, string mask)
    {
        uint ipAddress = BitConverter.ToUInt32(IPAddress.Parse(address).GetAddressBytes(), 0);
        uint ipMaskV4 = BitConverter.ToUInt32(IPAddress.Parse(mask).GetAddressBytes(), 0);
        return new IPAddress(BitConverter.GetBytes(ipAddress | (~ipMaskV4))).ToString();
    }
    /// <summary>
    /// Send errors are caught and dropped, so a failed broadcast just leads to an empty result once
    /// the receive times out.
    /// </summary>
    private static void SendUdp(UdpClient client, int port, string dstIp, byte[] data)
    {
        try
        {
            var endPoint = new IPEndPoint(IPAddress.Parse(dstIp), port);
            client.Send(data, data.Length, endPoint);
        }
        catch (Exception ex)
        {
            int hr = ex.HResult;
        }
    }
    /// <summary>
    /// Thread body. parms must be an object array ordered as adapter address, client, endpoint,
    /// result list, type filter and server flag. The loop runs until Receive throws, normally when
    /// the socket's receive timeout passes with no datagram, so the wait lasts until the network
    /// has been quiet for that long.
    /// </summary>
    private static void RecvUdp(object parms)
    {
        var p = (object[])parms;
        var nicaddress = (string)p[0];
        var client = (UdpClient)p[1];
        var endPoint = (IPEndPoint)p[2];
        var bots = (List<BotInfo>)p[3];
        var found = new List<string>();
        var typ = (string)p[4];
        var isServer = (bool)p[5];
        try
        {
            while (true)
            {
                // endPoint is passed by ref and is overwritten with each sender's address.
                byte[] received = client.Receive(ref endPoint);
                if (isServer)
                {
                    // Only 30-byte replies with 247 in byte 3 count as discovery answers; anything
                    // else is ignored.
                    if (received.Length == 30)
                    {
                        if (received[3] == 247)
                        {
                            // The endpoint prints as "address:port", so splitting on the colon
                            // leaves the IPv4 address.
                            string address = endPoint.ToString().Split(':')[0];
                            if (!found.Contains(address))
                            {
                                // Bytes 8 and 9 hold a two-character type code. A non-empty typ
                                // keeps only replies with that code, and an empty one accepts all
                                // three codes below.
                                string type = System.Text.Encoding.UTF8.GetString(received, 8, 2);
                                if (typ != "")
                                {
                                    if (typ != type)
                                        continue;
                                }
                                switch (type)
                                {

                                case "Y2":
                                    {
                                        BotInfo bot = new BotInfo();
                                        bot.typ = BotOptions.ScoreLink.ToString();
                                        bot.nicaddress = nicaddress;
                                        bot.address = address;
                                        StringBuilder macBuff = new StringBuilder();
                                        // Bytes 24 to 29 become the MAC as 12 uppercase hex
                                        // digits, e.g. 0x00 0x1A becomes "001A".
                                        for (int i = 0; i < 6; ++i)
                                            macBuff.Append(received[24 + i].ToString("X2"));
                                        bot.mac = macBuff.ToString();

                                        // This call is outside the inner try, so an exception from
                                        // the web call or the deserialization reaches the outer
                                        // catch and stops the whole receive loop.
                                        var report = JsonConvert.DeserializeObject<ScoreLinkII.ReportRoot>(ScoreLinkII.WebCall(bot.address, ScoreLinkII.GetReport()), new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                                        try
                                        {
                                            // Characters 3 to 7 of bot_id give the number, e.g.
                                            // "ABC00042" gives "00042". A null or short id is
                                            // swallowed, and botnum keeps its default.
                                            bot.botnum = Util.ival(report.bot_id.Substring(3, 5));
                                        }
                                        catch
                                        {
                                        }

                                        bots.Add(bot);
                                        Debug.Print("Bot's Search", $"Bot Found: {bot.typ} with botnumber {bot.botnum}"
                                            + " on network adapter: " + bot.nicaddress);
                                    }
                                    break;

                                case "U3":
                                    {
                                        BotInfo bot = new BotInfo();
                                        bot.typ = BotOptions.ScoreLinkPlus.ToString();
                                        bot.nicaddress = nicaddress;
                                        bot.address = address;
                                        StringBuilder macBuff = new StringBuilder();
                                        for (int i = 0; i < 6; ++i)
                                            macBuff.Append(received[24 + i].ToString("X2"));
                                        bot.mac = macBuff.ToString();
                                        // Record 2 is 130 bytes, and the eight characters at
                                        // offset 53 carry the name whose characters 3 to 7 are
                                        // parsed as the bot number.
                                        var setup = ReadSetup(bot.address, 2);
                                        if (setup.Length == 130)
                                        {
                                            string nameStr = Encoding.UTF8.GetString(setup, 53, 8);
                                            bot.botnum = Util.ival(nameStr.Substring(3, 5));
                                        }
                                        bots.Add(bot);
                                        Debug.Print("Bot's Search", $"Bot Found: {bot.typ} with botnumber {bot.botnum}"
                                            + " on network adapter: " + bot.nicaddress);
                                    }
                                    break;

                                case "X6":
                                    {
                                        BotInfo bot = new BotInfo();
                                        bot.typ = BotOptions.ScoreLinkII.ToString();
                                        bot.nicaddress = nicaddress;
                                        bot.address = address;
                                        StringBuilder macBuff = new StringBuilder();
                                        for (int i = 0; i < 6; ++i)
                                            macBuff.Append(received[24 + i].ToString("X2"));
                                        bot.mac = macBuff.ToString();
                                        var setup = ReadSetup(bot.address, 2);
                                        if (setup.Length == 130)
                                        {
                                            string nameStr = System.Text.Encoding.UTF8.GetString(setup, 53, 8);
                                            bot.botnum = Util.ival(nameStr.Substring(3, 5));
                                        }
                                        bots.Add(bot);
                                        Debug.Print("Bot's Search", $"Bot Found: {bot.typ} with Botnumber {bot.botnum}"
                                            + " on network adapter: " + bot.nicaddress);
                                    }
                                    break;

                                } // switch(type)

                            }
                        }
                    }
                }
                else
                {
                    // Used when isServer is false: any datagram longer than 62 bytes is kept whole
                    // as a setup copy, with no address or type.
                    if (received.Length > 62)
                    {
                        BotInfo bot = new BotInfo();
                        bot.setup = new byte[received.Length];
                        Array.Copy(received, bot.setup, received.Length);
                        bots.Add(bot);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            int id = ex.HResult;
        }
    }
    /// <summary>
    /// Blocks for at least timeout milliseconds. Any failure, such as port 30718 already being
    /// bound, returns the bots found so far, which may be an empty list.
    /// </summary>
    public static List<BotInfo> Discover(NicInfo nic, string typ, int timeout)
    {
        List<BotInfo> bots = new List<BotInfo>();
        UdpClient udpClient = null;
        byte[] message = new byte[4];
        message[0] = 0x00;
        message[1] = 0x00;
        message[2] = 0x00;
        message[3] = 0xf6;
        try
        {
            Debug.Print("Bot's Search", "Looking for bots on Network Adapter: " + nic.address);
            udpClient = new UdpClient(30718);
            using (udpClient)
            {
                // DontFragment is set everywhere except macOS.
                if (!RuntimeInformation.IsOSPlatform((OSPlatform.OSX)))
                {
                    udpClient.DontFragment = true;
                }
                udpClient.EnableBroadcast = true;
                // The receive timeout is what ends RecvUdp, and so what lets the Join below
                // return.
                udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, timeout);
                string broadcast = GetBroadcastAddress(nic.address, nic.subnet);
                // The endpoint starts as the adapter's own address but is only a ref slot that
                // Receive fills with each sender.
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(nic.address), 30718);
                Thread receiveThread = new Thread(new ParameterizedThreadStart(RecvUdp));
                object[] receiveData = new object[]
                    { nic.address, udpClient, endPoint, bots, typ, true };
                receiveThread.IsBackground = true;
                // The receiver is started before the probe goes out, and it shares the client and
                // result list with this thread.
                receiveThread.Start(receiveData);
                SendUdp(udpClient, 30718, broadcast, message);
                receiveThread.Join();
                udpClient.Close();
                Thread.Sleep(10);
            }
        }
        catch (Exception ex)
        {
        }
        return bots;
    }
    /// <summary>
    /// Replaces the device list and adapter list in settings rather than merging, then calls
    /// WriteSettings with the result.
    /// </summary>
    public static void DiscoverDevices()
    {
        settings.nics.Clear();
        settings.devices = new List<Device>();
        // On PiBot hardware no network scan is done: three fixed entries are added, with the
        // serial entry filled from the Pi's own Ethernet adapter.
        if (settings.hardware == HardWareOptions.PiBot.ToString())
        {
            ScoreLinkPi.ScoreLinkPi.UpdateEthernetNicInfo();
            settings.devices.Add(new Device($"{BotOptions.ScoreLinkPlus}", $"SER",
                ScoreLinkPi.ScoreLinkPi.GetMacAdressFromEthernetNic(), ScoreLinkPi.ScoreLinkPi.GetPiBotNumber(),
                ScoreLinkPi.ScoreLinkPi.GetIpAdressFromEthernetNic(), ScoreLinkPi.ScoreLinkPi.GetDescriptionEthernetNic()));
            settings.devices.Add(new Device($"{BotOptions.ETH}", $"ETH", "", 0, "", ""));
            settings.devices.Add(new Device($"", $"LNK", "", 0, "", ""));
        }
        else
        {
            string typeLink = BotOptions.ScoreLink.ToString();
            string typeIIE = BotOptions.ScoreLinkII.ToString();
            // The two USB entries come first, so scanned bots are listed after them.
            settings.devices.Add(new Device($"{typeIIE}", "USB", "", 0, "", $"{typeIIE} SER"));
            settings.devices.Add(new Device($"{typeLink}", "USB", "", 0, "", $"{typeLink} SER"));
            settings.nics.Clear();
            settings.nics = FindNics();
            lock (settings.nics)
            {
            }
            foreach (NicInfo nic in settings.nics)
            {
                // Each adapter is scanned in turn with a 1500 ms quiet timeout and no type filter,
                // so this step takes at least 1.5 s per adapter.
                List<BotInfo> bots = BOTDiscovery.Discover(nic, "", 1500);
                foreach (BotInfo bot in bots)
                {
                    settings.devices.Add(new Device(bot.typ, bot.address, bot.mac, bot.botnum, nic.address, nic.type));
                }
            }
        }
        WriteSettings();
    }
    /// <summary>
    /// Record 0 reads 120 bytes and any other record reads 130. The request's last byte is 0xe0
    /// plus the record, e.g. 0xe2 for record 2. A failed connection returns the zero-filled buffer
    /// at full size.
    /// </summary>
    public static byte[] ReadSetup(string addr, byte record)
    {
        int size = 120;
        if (record > 0)
            size = 130;
        byte[] setup = new byte[size];
        byte[] message = new byte[4];
        message[0] = 0x00;
        message[1] = 0x00;
        message[2] = 0x00;
        message[3] = (byte)(0xe0 + record);
        try
        {
            TcpClient client = new TcpClient(addr, 30718);
            using (client)
            {
                NetworkStream stream = client.GetStream();
                using (stream)
                {
                    stream.Write(message, 0, 4);
                    stream.Read(setup, 0, size);
                    stream.Close();
                }
            }
            client.Close();
        }
        catch (Exception ex)
        {
        }
        return setup;
    }
    /// <summary>
    /// Writes the header into the caller's array in place, so setup must hold at least 120 or 130
    /// bytes. Byte 1 is 1 for a normal write and 0 when reboot is set.
    /// </summary>
    public static bool WriteSetup(string addr, byte record, byte[] setup, bool reboot)
    {
        bool result = false;
        int size = 120;
        if (record > 0)
            size = 130;
        byte[] message = new byte[4];
        setup[0] = 0x00;
        setup[1] = 0x01;
        if (reboot)
            setup[1] = 0x00;
        setup[2] = 0x00;
        setup[3] = (byte)(0xc0 + record);
        try
        {
            TcpClient client = new TcpClient(addr, 30718);
            using (client)
            {
                NetworkStream stream = client.GetStream();
                using (stream)
                {
                    stream.Write(setup, 0, size);
                    stream.Read(message, 0, 4);
                    stream.Close();
                }
            }
            client.Close();
            // Success needs a four-byte reply whose last byte is 0xb0 plus the record, e.g. 0xb2
            // for record 2. Any exception returns false.
            if (message[3] == (byte)(0xb0 + record))
                result = true;
        }
        catch (Exception ex)
        {
        }
        return result;
    }
    /// <summary>
    /// Replaces the shared client and stream without closing earlier ones, and returns false
    /// instead of throwing when the connection fails.
    /// </summary>
    public static bool OpenTCP(string addr, int port)
    {
        bool result = false;
        try
        {
            _client = new TcpClient(addr, port);
            _stream = _client.GetStream();
            result = true;

        }
        catch (Exception ex)
        {

        }
        return result;
    }
    /// <summary>
    /// Each close is caught on its own, so calling this before OpenTCP, or twice, does nothing
    /// harmful.
    /// </summary>
    public static void CloseTCP()
    {
        try
        {
            _stream.Close();
        }
        catch
        {
        }
        try
        {
            _client.Close();
        }
        catch
        {
        }

    }
    /// <summary>
    /// Returns one chunk of at most 1024 bytes as UTF-8, or "" on timeout or error. A message
    /// longer than that, or split across packets, needs further calls.
    /// </summary>
    public static string ReadTCP(int timeout)
    {
        string msg = "";
        byte[] buffer = new byte[1024];
        try
        {
            // The shared client and stream stay open for the next read or write; CloseTCP ends them.
            _stream.ReadTimeout = timeout;
            int size = _stream.Read(buffer, 0, buffer.Length);
            msg = System.Text.Encoding.UTF8.GetString(buffer, 0, size);
        }
        catch (Exception ex)
        {

        }
        return msg;
    }
    public static void WriteTCP(string msg, int timeout)
    {
        byte[] buffer = new byte[1024];
        try
        {
            // Drops any unread incoming data first, so a later ReadTCP returns data that arrived
            // after this write.
            while (_stream.DataAvailable)
                _stream.Read(buffer, 0, buffer.Length);
            _stream.WriteTimeout = timeout;
            // buffer is replaced by the encoded message, so messages longer than 1024 bytes are
            // written whole.
            buffer = System.Text.Encoding.UTF8.GetBytes(msg);
            _stream.Write(buffer, 0, buffer.Length);
        }
        catch (Exception ex)
        {

        }
    }

} // BOTDiscovery
