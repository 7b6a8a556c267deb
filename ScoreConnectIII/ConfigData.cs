/*
 * Holds the program's shared configuration and per-slot runtime state as static members: a
 * Settings object kept in settings.json, a Bots list indexed by slot, and firmware defaults kept
 * in firmware.json. ReadSettings(slots, hardware) finds a writable settings path and creates a
 * default file through InitSettings and DefaultSlotConfig when none exists. It rebuilds the file
 * when the text is too short, cannot be parsed, or holds a different slot count. WriteSettings and
 * the read and delete methods share one lock. WriteSettings sets a flag so the watcher started by
 * MonitorSettings skips the program's own write, while outside edits release ParmsChanged. Each
 * Bot tracks data liveness and packet validity with timers, and GetBotStatusJson turns the current
 * slot's state into a status JSON through ScoreBoardMessageType and NetworkMessageType.
 */
using System;
using System.Threading;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Ports;
using System.Collections;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Zalvimex.Core.Decoders;
using Zalvimex.Core.Decoders.Contracts;
using System.Reactive.Subjects;
using System.Linq;
using System.Runtime.InteropServices;

/// <summary>
/// The read methods replace the static settings and firmware objects with new ones, so a reference
/// kept elsewhere goes stale after a reload.
/// </summary>
public class ConfigData
{
    /// <summary>
    /// Severity levels that both status classes derive from their numeric Id.
    /// </summary>
    public enum MessageType
    {
        Ok,
        Warning,
        Error
    }

    /// <summary>
    /// Pairs a name with a raw JSON string, both stored exactly as passed to the constructor.
    /// </summary>
    public class Message
    {
        public string name;
        public string json;

        public Message(string Name, string Json)
        {
            name = Name;
            json = Json;
        }
    }
    /// <summary>
    /// Scoreboard input status, where Id is the only stored state and MessageType and Description
    /// are both computed from it on each read.
    /// </summary>
    public class ScoreBoardMessageType
    {
        public const int SCOREBOARD_NO_DATA_ID = 0;
        public const int SCOREBOARD_INCORRECT_FORMAT_ID = 1;
        public const int SCOREBOARD_OK_ID = 2;

        #region Constant Descriptions
        private const string SCOREBOARD_NO_DATA = "No Scoreboard data is being received";
        private const string SCOREBOARD_INCORRECT_FORMAT = "Data is present but not in the proper format";
        private const string SCOREBOARD_OK = "Data is present and in the correct format";
        #endregion

        public int Id { get; set; }
        /// <summary>
        /// Id 1 maps to Warning and Id 2 to Ok, while 0 and any unknown value such as 7 map to
        /// Error.
        /// </summary>
        public MessageType MessageType
        {
            get
            {
                switch (Id)
                {
                    case SCOREBOARD_INCORRECT_FORMAT_ID:
                        return MessageType.Warning;
                    case SCOREBOARD_OK_ID:
                        return MessageType.Ok;
                    default:
                        return MessageType.Error;
                }
            }
        }

        /// <summary>
        /// An unknown Id falls back to the no-data text, which matches MessageType reporting Error
        /// for it.
        /// </summary>
        public string Description
        {
            get
            {
                return _types.ContainsKey(Id) ? _types[Id] : SCOREBOARD_NO_DATA;
            }
        }

        private readonly Dictionary<int, string> _types = new Dictionary<int, string>
        {
            { SCOREBOARD_NO_DATA_ID, SCOREBOARD_NO_DATA  },
            { SCOREBOARD_INCORRECT_FORMAT_ID, SCOREBOARD_INCORRECT_FORMAT  },
            { SCOREBOARD_OK_ID, SCOREBOARD_OK    }
        };

        /// <summary>
        /// A new instance reports no data, and therefore Error, until a caller assigns Id.
        /// </summary>
        public ScoreBoardMessageType()
        {
            Id = SCOREBOARD_NO_DATA_ID;
        }
    }

    /// <summary>
    /// Network status built on the same pattern, and GetBotStatusJson copies settings.hasnetwork
    /// into Id, so 0, 1 and 2 are the expected values.
    /// </summary>
    public class NetworkMessageType
    {
        public const int NO_NETWORK_ID = 0;
        public const int NETWORK_NO_INTERNET_ID = 1;
        public const int NETWORK_OK_ID = 2;

        #region Constant Descriptions
        private const string NO_NETWORK = "No Network is detected";
        private const string NETWORK_NO_INTERNET = "Local Network but no Internet";
        private const string NETWORK_OK = "Internet is detected";
        #endregion

        public int Id { get; set; }

        public MessageType MessageType
        {
            get
            {
                switch (Id)
                {
                    case NETWORK_NO_INTERNET_ID:
                        return MessageType.Warning;
                    case NETWORK_OK_ID:
                        return MessageType.Ok;
                    default:
                        return MessageType.Error;
                }
            }
        }

        public string Description
        {
            get
            {
                return _types.ContainsKey(Id) ? _types[Id] : NO_NETWORK;
            }
        }

        private readonly Dictionary<int, string> _types = new Dictionary<int, string>
        {
            { NO_NETWORK_ID, NO_NETWORK  },
            { NETWORK_NO_INTERNET_ID, NETWORK_NO_INTERNET  },
            { NETWORK_OK_ID, NETWORK_OK    }
        };

        public NetworkMessageType()
        {
            Id = NO_NETWORK_ID;
        }
    }


    /// <summary>
    /// Serialized by Newtonsoft under these member names, so renaming a member changes the JSON
    /// key, and an older file then leaves that member at its initializer value.
    /// </summary>
    public class Settings
    {
        public long captureMaxByteSize = 2000000;
        public int captureMaxMinutesTime = 2;

        /// <summary>
        /// Index into both parms and Bots, used by GetCurrentBot and GetBotStatusJson, so it must
        /// stay below the count of each.
        /// </summary>
        public int slot = 0;
        public string instance_uid = "";
        public string version = "4.0.0.0";
        public string hardware = HardWareOptions.ScoreConnectIII.ToString();
        /// <summary>
        /// Count of parms entries, and ReadSettings(slots, hardware) rebuilds the file whenever
        /// this differs from the requested count.
        /// </summary>
        public int slots = 1;
        public int log_life = 3;
        public bool update_check_in_progress = false;
        public bool auto_update = true;
        public string local_ip_address = "";
        public string last_know_ip_address = "";
        public string site = "";
        public string lastupdatecheck = "";
        public int auto_update_day = 1;
        public int auto_update_check_interval = 60;
        public string update_window_start = "01:00";
        public string update_window_end = "04:00";

        public List<NicInfo> nics = new List<NicInfo>();
        public List<Device> devices = new List<Device>();

        public List<Parms> parms = new List<Parms>();

        public int customWebPort = 5000;
        /// <summary>
        /// A serial port that the port scan can't see, such as a pseudo-terminal; tried first.
        /// </summary>
        public string serial_port = "";
        public bool auto_PICupdate = false;
        public bool auto_240update = false;
        /// <summary>
        /// Copied into NetworkMessageType.Id, where 0 means no network, 1 local network only, and 2
        /// internet.
        /// </summary>
        public int hasnetwork = 0;
        public bool hascloud = false;
        public bool updating = false;
        public bool ConnectToBotControl = false;
    }

    /// <summary>
    /// Takes a snapshot of the slot values at construction, so later changes to settings are not
    /// reflected, and settings must not be null at that point.
    /// </summary>
    public class SlotInfo
    {
        public int slot;
        public int slots = 1;

        public SlotInfo()
        {
            slots = ConfigData.settings.slots;
            slot = ConfigData.settings.slot;
        }
    }
    /// <summary>
    /// Runtime state for one slot. Two liveness flags decay on their own: Data clears after the
    /// data timer counts down from DataCountMax, and ValidPacket clears once 25 seconds pass with
    /// no valid packet.
    /// </summary>
    public class Bot : IDisposable
    {
        /// <summary>
        /// The check runs once a second, so ValidPacket drops between 25 and about 26 seconds after
        /// it was last set true.
        /// </summary>
        public const int MAX_SECS_WITHOUT_VALID_PACKETS = 25;

        public int OldIntSportHashCode {get; set;}
        public int botnum = -1;
        public bool kill = false;
        public bool disposed = false;
        public int interval = 15;
        public string sbvendorname;
        public int sbvendor = 0;
        public int sbcode = 0;
        public int AutoDetectCode = 0;
        public string home;
        public string visitor;
        /// <summary>
        /// Init fills both 150-character arrays with spaces, and GetBotStatusJson reads a leading
        /// space as no data received.
        /// </summary>
        public char[] sbdata = new char[150];
        public char[] oldsbdata = new char[150];
        public byte[] dakpacket = new byte[0];
        public Stream stream;
        public ArrayList SBData_Lock_Local = new ArrayList();
        /// <summary>
        /// Created with a count of zero, so any waiter blocks until something releases it.
        /// </summary>
        public SemaphoreSlim SBData_Lock_Net = new SemaphoreSlim(0);
        public int BufferMax = 2048;
        public SemaphoreSlim init_wait;
        public SemaphoreSlim connect_wait;
        public byte[] buffer = new byte[0];
        public System.Action<byte[],int?> RawDataCallback { get; set; }
        public readonly object bufferLock = new object();
        //Raw data for DAK over PiBot. No Shared Buffer
        public System.Collections.Generic.List<byte> rawDataBuffer = new System.Collections.Generic.List<byte>();
        public readonly object rawDataBufferLock = new object();

        public SerialPort SERserialport;
        public object mainclock = null;
        public object playclock = null;
        public object nethandler = null;

        /// <summary>
        /// A Reactive subject that pushes char arrays to its subscribers.
        /// </summary>
        public readonly System.Reactive.Subjects.ISubject<char[]> OnDataChanged = new System.Reactive.Subjects.Subject<char[]>();

        /// <summary>
        /// Resets the flags and buffers and creates and starts both timers, so Data and ValidPacket
        /// only decay after Init has run.
        /// </summary>
        public void Init()
        {
            disposed = false;

            cloud = false;

            // The loop bound of 150 matches the length of both arrays.
            for (var i = 0; i < 150; i++)
            {
                sbdata[i] = ' ';
                oldsbdata[i] = ' ';
            }

            buffer = new byte[0];

            datacnt = 0;
            _wasdata = false;
            _data = false;
            _validpacket = false;
            
            //Stablish the timer for validpackets
            validtimer = new System.Timers.Timer();
            // Hook up the Elapsed event for the timer. 
            validtimer.Interval = 1000;
            // Ticks once a second to check how old the last valid packet is.
            validtimer.Elapsed += ValidTimerElapsed;
            validtimer.Start();

            //Stablish the timer for data
            datatimer = new System.Timers.Timer();
            // Hook up the Elapsed event for the timer. 
            datatimer.Interval = 500;
            // Ticks every 500 ms to count down Data.
            datatimer.Elapsed += DataTimerElapsed;
            datatimer.Start();
        }

        private System.Timers.Timer datatimer;
        private int datacnt;
        private bool _wasdata;
        private bool _data;

        /// <summary>
        /// While _wasdata is set, each tick decrements datacnt, and the tick after it reaches zero
        /// clears _data. With DataCountMax at 140, Data stays true for 140 × 0.5 s = 70 s plus one
        /// tick after the last true assignment. If Data was set false, _wasdata is false and the
        /// next tick clears _data within 500 ms.
        /// </summary>
        private void DataTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if(_wasdata==true)
            {
                if(datacnt>0)
                {
                    datacnt--;
                }
                else
                {
                    _data = false;
                }
            }
            else
                _data = false;
        }

        /// <summary>
        /// Setting true refills the countdown and raises the flag at once. Setting false does not
        /// clear the flag directly; it only lets the next timer tick clear it.
        /// </summary>
        public bool Data
        {
            get => _data;

            set
            {
                if (value == true)
                {
                    datacnt = DataCountMax;
                    _data = true;
                    _wasdata = true;
                }
                else
                {
                    _wasdata = false;
                }
            }
        }
        private System.Timers.Timer validtimer;
        private bool _validpacket;
        private DateTime _lastValidPacketTime = DateTime.MinValue;

        /// <summary>
        /// _lastValidPacketTime starts at DateTime.MinValue, so the first tick clears the flag
        /// unless a valid packet arrived before it.
        /// </summary>
        private void ValidTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if ((DateTime.Now.Subtract(_lastValidPacketTime).TotalSeconds > MAX_SECS_WITHOUT_VALID_PACKETS))
            {
                _validpacket = false;
            }
        }

        /// <summary>
        /// Assigning false is ignored, so only the timer ever clears this flag.
        /// </summary>
        public bool ValidPacket
        {
            get => _validpacket;

            set
            {
                if (value)
                {
                    _lastValidPacketTime = DateTime.Now;
                    _validpacket = true;
                }
            }
        }
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// While disposed is false, sets the timer and clock references to null, and any exception
        /// here is swallowed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (!disposed)
                {
                    validtimer = null;
                    datatimer = null;
                    mainclock = null;
                    playclock = null;
                }
            }
            catch { }
        }
        /// <summary>
        /// SERserialport must already be assigned, and a port that is already open is not opened
        /// again.
        /// </summary>
        public void OpenSerialPort()
        {
            if (SERserialport.IsOpen == false)
            {
                SERserialport.Open();
            }
        }
        /// <summary>
        /// The null check allows repeated calls, and afterwards a new SerialPort must be assigned
        /// before OpenSerialPort is called.
        /// </summary>
        public void CloseAndDisposeSerialPort()
        {
            if (SERserialport != null)
            {
                if (SERserialport.IsOpen)
                {
                    SERserialport.Close();
                }
                SERserialport.Dispose();
                SERserialport = null;
            }
        }
        /// <summary>
        /// Init resets this flag, and GetBotStatusJson reports it as the cloud status.
        /// </summary>
        public bool cloud = false;
        public Zalvimex.Core.Decoders.Contracts.Sport Sport;
        public Zalvimex.Core.Decoders.Contracts.Sport SwappedSport;

        
        public bool FrameOnTimeTimeout;

        public Thread thread;
        public Thread netthread;
        public Thread botzerothread;
        public Thread serialthread;
        public int protocol_error_counter;

        public string BotDisconnectionReason = "";
    }

    public class NicInfo
    {
        public string name;
        public string type;
        public string address;
        public string gateway;
        public string subnet;
    }

    /// <summary>
    /// Describes a discovered bot, and ToString gives a label such as "BOT00042 ScoreLink LNK" for
    /// botnum 42, typ ScoreLink and address LNK, because the enum name is concatenated and D5 pads
    /// to five digits.
    /// </summary>
    public class BotInfo
    {
        public string nicaddress;
        public string nictype;
        public string typ;
        public string mac;
        public int botnum;
        public string address;
        public byte[] setup;

        public override string ToString()
        {
            return ConnectionTypes.BOT + botnum.ToString("D5") + " " + typ + " " + address;
        }

    }

    /// <summary>
    /// The compiled defaults are written to firmware.json the first time LoadFirmwareInfo runs, and
    /// after that the values in the file win.
    /// </summary>
    public class Firmware
    {
        public double pic_version = 1.14;
        public string pic_filename = "AllConnect.V1_14_bootloader_version.hex";
        public double pic_scplus_version = 1.1;
        public string pic_scplus_filename = "SCP_v_1_0_0_bootloader.hex";
        /// <summary>
        /// A 14-digit timestamp is well below 2^53, so a double holds it exactly and the values
        /// compare numerically in time order.
        /// </summary>
        public double twoforty_version = 20240815203904; //yyyyMMddHHmmss
        public string twoforty_file = "zalvimex_5.4.0.0R1.4.0.signed.rom";
    }

    /// <summary>
    /// The BOT name is the prefix in BotInfo.ToString.
    /// </summary>
    public enum ConnectionTypes
    {
        BOT,
        SER,
        EMU,
    }
    /// <summary>
    /// The name of ScoreConnectIII is the default for Settings.hardware.
    /// </summary>
    public enum HardWareOptions
    {
        ScoreConnectIII,
        PiBot
    }

    /// <summary>
    /// Values are implicit, so ScoreLinkPlusV2 is 5, ScoreLinkSRSerial is 6 and ScoreLinkIIV2 is 7,
    /// and inserting a member shifts every value after it.
    /// </summary>
    public enum BotOptions
    {
        Scorebot_1000, // 0 
        ScoreLink,     // 1
        ScoreLinkII,   // 2
        ScoreLinkPlus, // 3
        ETH,           // 4
        ScoreLinkPlusV2,
        ScoreLinkSRSerial,
        ScoreLinkIIV2
    }

    /// <summary>
    /// Per-slot configuration, with one entry per slot in settings.parms at the same index as the
    /// slot number.
    /// </summary>
    public class Parms
    {
        public int vendorConfiguration { get; set; }
        public bool BackToCloud { get; set; }
        public bool enabled { get; set; }
        public bool commit_needed { get; set; }
        public bool init_needed { get; set; }
        public bool delete_pending { get; set; }
        public bool init_started { get; set; }
        public byte dhcp { get; set; }
        public byte dhcpdns { get; set; }
        public byte lock_config { get; set; }
        public string ipaddress { get; set; }
        public string subnet { get; set; }
        public string gateway { get; set; }
        public string dnsaddress { get; set; }

        // PIBOT
        public int botnumber { get; set; }
        public string serial { get; set; }
        public string licenseexp { get; set; }
        public string sbvendorname { get; set; }
        public int sbvendor { get; set; }
        public int vendorCode { get; set; }
        public int sbcode { get; set; }
        public int auto_detect_code { get; set; }
        public int override_vendor { get; set; }
        public string default_local_output { get; set; }
        public string port { get; set; }
        public int speed { get; set; }
        /// <summary>
        /// A public field rather than a property, which Newtonsoft still serializes and reads back.
        /// </summary>
        public byte interface_type;
        public string device_type { get; set; }
        public string PIC_DECODE { get; set; }
        public string PIC_TEST { get; set; }
        public string SOURCE_SEL { get; set; }
        public string POLARITY { get; set; }
        public string INTERFACE { get; set; }
        public string NONSTANDARDSERIALCONFIG { get; set; }
        public int UDP_PORT { get; set; }
        public byte frame_on_time { get; set; }
        public int frame_time { get; set; }
        public bool sendcloudsbdata { get; set; }
        public bool rawdatamode { get; set; }
        public bool emulate { get; set; }
        public byte metadata { get; set; }
        public byte tricaster { get; set; }
        // PIBOT_WIFI
        public int botzero_span { get; set; }
        public byte logging { get; set; }
        public double pic_version { get; set; }
        public string pic_filename { get; set; }
        public double twoforty_version { get; set; }
        public string twoforty_file { get; set; }
        public int cloud_enable { get; set; }

        // LINK Parameters
        public string scorelink_desc { get; set; }
        public string scorelink_address { get; set; }
        public string scorelink_mac { get; set; }
        public string scorelink_typ { get; set; }

        public string scorelink_nic { get; set; }
        public string scorelink_nictyp { get; set; }

        public byte modem_sysid { get; set; }
        public byte modem_group_chan { get; set; }
        public byte modem_group { get; set; }

        public byte modem_chan { get; set; }

        public byte modem_switch_channel { get; set; }
        public int requires_special_instructions { get; set; }
        public int special_pattern { get; set; }
        public int offset { get; set; }
        public byte modem_ant_select { get; set; }


        //END of Pibot parameters

        //PConfiguration Parameters
        public string visitor_teamname { get; set; }
        public string home_teamname { get; set; }
        public byte flip { get; set; }
        public byte link_channel { get; set; }

        public bool bot_online { get; set; }
        public bool SwapTeamInformation { get; set; }
    }
        /// <summary>
        /// A detected connection, whose Description is recomputed on every read; being get-only, it
        /// is written out with settings but never read back in.
        /// </summary>
        public class Device
        {
            public string Type { get; set; }
            public string Address { get; set; }
            public string Mac { get; set; }
            public int Bot { get; set; }
            public string Nic { get; set; }
            public string NicTyp { get; set; }
            public string Description
            {
                get
                {
                    return GetDescription();
                }
            }

            public Device(string _typ, string _addr, string _mac, int _bot, string _nic, string _nic_type)
            {
                Type = _typ;
                Address = _addr;
                Mac = _mac;
                Bot = _bot;
                Nic = _nic;
                NicTyp = _nic_type;
            }


            /// <summary>
            /// SER or USB gives "USB " plus Type, ETH and LNK give fixed labels, and any other
            /// address gives, for example, "eth1 ScoreLinkII BOT:3" for NicTyp eth1, Type
            /// ScoreLinkII and Bot 3.
            /// </summary>
            private string GetDescription() //CONFIGURATION COMPONENT
            {
                if (Address == "SER" || Address == "USB") //if we have serial or usb
                {
                    return "USB " + Type; // then show SERIAL USB or SERIAL ETHERNET                   
                }
                else if (Address == "ETH")//if we have a virtual ethernet device
                {
                    return "Ethernet Port 1402"; //Show Ethernet Port 1402
                }
                else if (Address == "LNK")
                {
                    return "Zalvimex Wireless Link";
                }
                else
                {
                    return $"{NicTyp} {Type} BOT:{Bot}"; //Eth1 (eth10) SCORLINK II Bot
                }
            }
        }

        #region Methods
        /// <summary>
        /// Resets entry i to the factory values, so parms must already hold index i or an
        /// ArgumentOutOfRangeException is thrown. Fields not assigned here, such as the network
        /// address fields, the dhcp flags, UDP_PORT and SwapTeamInformation, keep whatever the
        /// entry already held.
        /// </summary>
        public static void DefaultSlotConfig(int i)
        {
            settings.parms[i].enabled = false;
            settings.parms[i].commit_needed = false;
            settings.parms[i].init_needed = false;
            settings.parms[i].init_started = false;
            settings.parms[i].delete_pending = false;
            settings.parms[i].botnumber = 0;

            settings.parms[i].serial = "";
            settings.parms[i].licenseexp = "01/01/3000";
            settings.parms[i].sbvendorname = "Daktronics";
            settings.parms[i].sbvendor = 1;
            settings.parms[i].sbcode = 0;
            settings.parms[i].auto_detect_code = 0;
            settings.parms[i].lock_config = 0;
            settings.parms[i].override_vendor = 0;
            settings.parms[i].default_local_output = "";
            settings.parms[i].port = "0";
            settings.parms[i].speed = 19200;
            settings.parms[i].device_type = "";
            settings.parms[i].interface_type = 0;
            settings.parms[i].modem_sysid = 0;
            settings.parms[i].modem_chan = 0;
            settings.parms[i].modem_ant_select = 0;
            // Uses the shared constant, 128.
            settings.parms[i].modem_switch_channel = SWITCH_RF_CHANEL_DEFAULT_VALUE;
            settings.parms[i].requires_special_instructions = 0;
            settings.parms[i].special_pattern = 0;
            settings.parms[i].offset = 0;
            settings.parms[i].PIC_DECODE = "0";
            settings.parms[i].PIC_TEST = "0";
            settings.parms[i].SOURCE_SEL = "S";
            settings.parms[i].POLARITY = "N";
            settings.parms[i].INTERFACE = "2";
            settings.parms[i].frame_on_time = 0;
            settings.parms[i].frame_time = 2;
            settings.parms[i].sendcloudsbdata = false;
            settings.parms[i].emulate = false;
            settings.parms[i].metadata = 0;
            settings.parms[i].tricaster = 0;
            settings.parms[i].botzero_span = 15;
            settings.parms[i].logging = 1;
            settings.parms[i].pic_version = 0;
            settings.parms[i].twoforty_version = 0;
            settings.parms[i].pic_filename = "";
            settings.parms[i].twoforty_file = "";
            settings.parms[i].cloud_enable = 1;

            settings.parms[i].scorelink_desc = "";
            settings.parms[i].scorelink_address = "";
            settings.parms[i].scorelink_mac = "";
            settings.parms[i].scorelink_typ = "";
            settings.parms[i].scorelink_nic = "";

            settings.parms[i].visitor_teamname = "Visitor";
            settings.parms[i].home_teamname = "Home";
            settings.parms[i].flip = 0;
            settings.parms[i].link_channel = 1;
        }
        /// <summary>
        /// Acts only when the file is missing. DefaultSlotConfig(i) works on indexes 0 to slots−1,
        /// and these are the newly appended entries only when parms starts empty.
        /// </summary>
        private static void InitSettings(string JsonPath, int slots, string hardware)
        {
            if (!File.Exists(JsonPath))
            {
                //No config file created yet, create the slots and the default config file.
                for (int i = 0; i < slots; i++)
                {
                    settings.parms.Add(new Parms());
                    DefaultSlotConfig(i);
                }

                settings.hardware = hardware;
                settings.slots = slots;
                // Called while ReadSettings already holds _configLock, and this does not deadlock
                // because lock is re-entrant on the same thread.
                WriteSettings();
            }
        }

        /// <summary>
        /// Kept in a static field so the watcher stays reachable and keeps raising events.
        /// </summary>
        private static FileSystemWatcher _fileWatcher;
        public static CancellationTokenSource CancelToken { get; set; }

        /// <summary>
        /// The FileSystemWatcher constructor throws if the directory does not exist, so this must
        /// run after the settings file has been written at least once. Only last-write changes to
        /// settings.json are watched.
        /// </summary>
        public static void MonitorSettings()
        {
            _fileWatcher = new FileSystemWatcher(Path.GetDirectoryName(GetSettingsFilePath()))
            {
                NotifyFilter = NotifyFilters.LastWrite,
                Filter = "settings.json"
            };
            _fileWatcher.Changed += FileWatcherChanged;
            _fileWatcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// Serializes every read, write and delete of settings.json, and also the firmware load.
        /// </summary>
        private static readonly object _configLock = new object();
        /// <summary>
        /// Set by WriteSettings and used up by the first watcher event that passes the 10 ms
        /// filter.
        /// </summary>
        private static bool _ignoreWrite = false;
        private static DateTime _lastWrite = DateTime.Now;

        /// <summary>
        /// Replaced by each successful deserialize, and read everywhere through
        /// ConfigData.settings.
        /// </summary>
        public static Settings settings = new Settings();
        /// <summary>
        /// Indexed by settings.slot.
        /// </summary>
        public static List<Bot> Bots = new List<Bot>();

        // Preset values in case we can not read the json file
        public static int MaxSlots = 1;
        /// <summary>
        /// 140 ticks of the 500 ms data timer come to about 70 seconds.
        /// </summary>
        public static int DataCountMax = 140; // about 1 min of data without any packet to change to NoData

        public static int WEBSERVER_RUNNING_PORT = 0;

        /// <summary>
        /// Compares the file's own last-write time with the last accepted one, not the time of the
        /// event. A duplicate event reads the same timestamp, the difference is 0 ms and the event
        /// is dropped. An accepted event either releases ParmsChanged or, when it came from
        /// WriteSettings, just clears _ignoreWrite.
        /// </summary>
        private static void FileWatcherChanged(object sender, FileSystemEventArgs e)
        {
            // This event sometimes occurs twice in very quick succession due to a windows bug
            // If event occurs less than 10 miliseconds we ignore it because it must be a dupe
            var lastWriteTime = File.GetLastWriteTime(e.FullPath);
            if ((int)(lastWriteTime - _lastWrite).TotalMilliseconds > 10)
            {
                // Don't trigger the settings reload if the update came from WriteSettings()
                if (!_ignoreWrite)
                {
                    // Each release adds one count, so several outside edits made before a consumer
                    // waits build up as separate signals.
                    ParmsChanged.Release();
                }
                else _ignoreWrite = false;

                _lastWrite = lastWriteTime;
            }
        }

        /// <summary>
        /// Starts at zero, so a consumer waiting on it blocks until an outside edit to
        /// settings.json is seen.
        /// </summary>
        public static SemaphoreSlim ParmsChanged = new SemaphoreSlim(0);

        public const int SWITCH_RF_CHANEL_DEFAULT_VALUE = 128;

        private static string _configFilePath;

        /// <summary>
        /// The result is cached after the first success. It tries /etc/scoreconnectiii on Linux,
        /// then the common application data folder on Windows, then the temp folder, and throws if
        /// none is writable. On Windows only the data folder root is probed; WriteSettings creates
        /// the nested subfolders.
        /// </summary>
        private static string GetSettingsFilePath()
        {
            if (_configFilePath != null)
            {
                return _configFilePath;
            }

            var linuxSettingsPath = @"/etc/scoreconnectiii/";
            var tempSettingsPath = Path.GetTempPath();
            // Path.Combine with a single argument returns that argument unchanged.
            var programDataSettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) && IsDirectoryWritable(linuxSettingsPath))
            {
                _configFilePath = Path.Combine(linuxSettingsPath, "settings.json");
            }
            else if (IsDirectoryWritable(programDataSettingsPath) && RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                _configFilePath = Path.Combine(programDataSettingsPath, "Zalvimex LLC", "ScoreConnectIII", "Files", "settings.json");
            }
            else if (IsDirectoryWritable(tempSettingsPath))
            {
                _configFilePath = Path.Combine(tempSettingsPath, "scoreconnectiii", "settings.json");
            }
            else
            {
                throw new Exception("Could not find and write to an appropiate settings directory.");
            }

            // Runs only on the first resolution, because later calls return the cached path
            // earlier.
            Console.WriteLine("Writing settings.json to: [ " + _configFilePath + " ]");
            return _configFilePath;
        }

        /// <summary>
        /// Creates a randomly named file with a 1-byte buffer and DeleteOnClose, so the probe
        /// leaves nothing behind. Any exception, including a missing directory, gives false, so the
        /// Linux path must already exist to be chosen.
        /// </summary>
        private static bool IsDirectoryWritable(string dirPath)
        {
            try
            {
                using (FileStream fs = File.Create(
                    Path.Combine(dirPath, Path.GetRandomFileName()),
                    1,
                    FileOptions.DeleteOnClose))
                { }
                return true;
            }
            catch
            {
                Console.WriteLine("Settings Directory [ " + dirPath + " ] is not writable");
                return false;
            }
        }

        /// <summary>
        /// Reloads without creating anything, so a missing file leaves settings as it was. No parse
        /// exception is caught here.
        /// </summary>
        public static void ReadSettings()
        {
            lock (_configLock)
            {
                string configFilePath = "";

                configFilePath = GetSettingsFilePath();
                if (File.Exists(configFilePath))
                {
                    string json = File.ReadAllText(configFilePath);
                    settings = JsonConvert.DeserializeObject<Settings>(json, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                }
            }
        }

        /// <summary>
        /// Startup load, which makes sure the file exists, can be parsed and matches the requested
        /// slot count, rebuilding it with defaults otherwise.
        /// </summary>
        public static void ReadSettings(int slots, string hardware)
        {
            lock (_configLock)
            {
                string configFilePath;
                string json;

                configFilePath = GetSettingsFilePath();

                // read in settings file or start one
                InitSettings(configFilePath, slots, hardware);

                json = File.ReadAllText(configFilePath);
                // avoid null json, it never has a length < 10
                if (json.Length < 10)
                {
                    DeleteSettings();
                    InitSettings(configFilePath, slots, hardware);
                    json = File.ReadAllText(configFilePath);
                }
                try
                {
                    // `json` holds the text read after any regeneration above. Ignoring
                    // nulls keeps the field defaults of Settings for keys that are null in the
                    // file.
                    settings = JsonConvert.DeserializeObject<Settings>(json, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                }
                catch (Newtonsoft.Json.JsonReaderException)
                {
                    Console.WriteLine("WARN: Error reading current settings.json. Regenerating settings.");
                    DeleteSettings();
                    InitSettings(configFilePath, slots, hardware);
                }

                // see if we need to reset the parms see if one quit during the process
                if (settings?.slots != slots)
                {
                    if (settings == null)
                    {
                        settings = new Settings();
                    }
                    settings.parms = new List<Parms>();

                    DeleteSettings();
                    InitSettings(configFilePath, slots, hardware);
                }
            }
        }

        /// <summary>
        /// Uses the cached path, so GetSettingsFilePath must have run first. File.Delete does not
        /// throw when the file is already gone.
        /// </summary>
        public static void DeleteSettings()
        {
            lock (_configLock)
            {
                File.Delete(_configFilePath);
            }
        }


        /// <summary>
        /// Null members are left out of the JSON, and reading it back with null handling set to
        /// Ignore restores their initializer values.
        /// </summary>
        public static void WriteSettings()
        {
            lock (_configLock)
            {
                string configFilePath = GetSettingsFilePath();

                if (!Directory.Exists(Path.GetDirectoryName(configFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(configFilePath));
                }

                string json = JsonConvert.SerializeObject(settings, Formatting.Indented, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });

                // Set before the write because the watcher event can fire as soon as the file
                // changes.
                _ignoreWrite = true;
                File.WriteAllText(configFilePath, json);
            }
        }

        public static Firmware firmware = new Firmware();
        /// <summary>
        /// Reads firmware.json from the Update folder under the application base directory, writing
        /// the compiled defaults first if the file is missing. The Update folder is not created
        /// here, so that write needs it to exist already.
        /// </summary>
        public static void LoadFirmwareInfo()
        {
            lock (_configLock)
            {
                string configFilePath = "";
                string json = "";

                configFilePath = Path.Combine(AppContext.BaseDirectory, "Update", "firmware.json");
                if (!File.Exists(configFilePath))
                {
                    json = JsonConvert.SerializeObject(firmware, Formatting.Indented, new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore
                    });
                    File.WriteAllText(configFilePath, json);
                }

                json = File.ReadAllText(configFilePath);
                firmware = JsonConvert.DeserializeObject<Firmware>(json, new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                });
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if Bots has fewer entries than settings.slot
        /// requires.
        /// </summary>
        public static Bot GetCurrentBot()
        {
            return Bots[settings.slot];
        }

        /// <summary>
        /// Scoreboard status: Data false keeps Id 0 (Error), Data true with ValidPacket gives Ok,
        /// and Data true without ValidPacket gives Warning. The validpacket key in the output comes
        /// from SBData_Lock_Local.Count, not from the ValidPacket property.
        /// </summary>
        public static string GetBotStatusJson()
        {
            Bot bot = Bots[settings.slot];
            string RXString = "";
            ScoreBoardMessageType sBMsgType = new ScoreBoardMessageType();
            NetworkMessageType netMsgType = new NetworkMessageType();

            if (bot.Data)
                sBMsgType.Id = bot.ValidPacket ? ScoreBoardMessageType.SCOREBOARD_OK_ID : ScoreBoardMessageType.SCOREBOARD_INCORRECT_FORMAT_ID;

            // A leading space, as left by Init, is reported as an empty string.
            if (bot.sbdata != null && bot.sbdata.Any() && bot.sbdata.First() != ' ')
                RXString = new string(bot.sbdata);

            netMsgType.Id = settings.hasnetwork;
            // The anonymous property names become the JSON keys. Each status object is serialized
            // with its Id, its MessageType as a number (Newtonsoft's default for enums) and its
            // Description, while the private _types dictionary is left out.
            var msg = new
            {
                botnum = bot.botnum,
                sbMsgType = sBMsgType,
                netMsgType = netMsgType,
                cloud = bot.cloud, //We dont have this in cloud_status in graph , we need it to display cloud status
                validpacket = bot.SBData_Lock_Local.Count > 0,
                updating = settings.updating,
                sbdata = RXString,
                init_needed = settings.parms[settings.slot].init_needed,
            };

            return JsonConvert.SerializeObject(msg);
        }
        #endregion
    }
    /// <summary>
    /// Text names for the bot models; Scorebot1000 is spelled ScoreBot1000, and the others equal
    /// their identifier through nameof.
    /// </summary>
    public static class BotModels
    {
        public const string Scorebot1000 = "ScoreBot1000";
        public const string ScoreLink = nameof(ScoreLink);
        public const string ScoreLinkII = nameof(ScoreLinkII);
        public const string ScoreLinkPlus = nameof(ScoreLinkPlus);
    }

    /// <summary>
    /// The same address strings that Device.GetDescription compares against.
    /// </summary>
    public static class AddressKindOptions
    {
        public const string ADDRESS_SER = "SER";
        public const string ADDRESS_ETH = "ETH";
        public const string ADDRESS_LNK = "LNK";
        public const string ADDRESS_USB = "USB";
    }
