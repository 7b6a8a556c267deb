/*
 * Configures the scoreboard interface hardware for one bot slot and then keeps a serial bot client
 * running for it. Start loads the slot's settings and vendor hardware configuration and picks a
 * serial path (SER, LNK, USB) or a network path (addresses longer than four characters). On the
 * serial path, SERInterface prepares a port and HasPIC or HasLaird probes the chip. SetPort then
 * copies configuration values into the shared parameters and calls SetPins to send selector-chip
 * commands, and ProgramRadio or AT commands set up a radio. On the network path the network chip
 * is pointed at this computer, rebooted and awaited through the bot's connect semaphore, then
 * configured the same way and given its final serial settings. Static helpers read the static
 * _parms, _bot and _slot fields that Start loads first, while SerialHandler loops separately to
 * keep a SER client alive.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using System.IO.Ports;
using Newtonsoft.Json;
using System.Xml.Xsl;
using System.Net.NetworkInformation;
using Newtonsoft.Json.Linq;
using Zalvimex.Core.Entities.HardwareConfigurations;
using Zalvimex.Core.HardwareLayer.Configurations;
using Zalvimex.Core.HardwareLayer.Builders;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Decoders.Utilities;

#nullable enable

/// <summary>
/// The class has no instance fields, so its instance methods (Start, SerialHandler, HasPIC,
/// HasLaird, InterfaceTypeNeedsToExitCommandMode) share the same static slot state as the static
/// helpers. Creating several instances does not give each its own slot.
/// </summary>
public class ScoreLink_Init
{
    /// <summary>
    /// Rate SERInterface always gives a newly created port, and the rate HasPIC sets before talking
    /// to the selector chip. It is also the first, smaller serial rate sent to a non-UDS1100
    /// ScoreLink network chip before its reboot. At 57600 it equals LairdBaud and DigiFairplayBaud,
    /// so switching between these rates changes nothing unless one of the public fields is
    /// reassigned.
    /// </summary>
    private static int _picBaud = 57600;
    /// <summary>
    /// Rate HasLaird sets on the port, and the value _parms.speed takes for Laird interfaces after
    /// the radio is found. Because the final network SetSerial reads _parms.speed, it also becomes
    /// the network chip's serial rate on the Ethernet Laird paths.
    /// </summary>
    public static int LairdBaud = 57600;
    /// <summary>
    /// Rate given to the port and copied into _parms.speed for Digi radio interfaces, on both the
    /// serial and the network paths.
    /// </summary>
    public static int DigiFairplayBaud = 57600;
    /// <summary>
    /// Group table used to program Digi radios: the entry at _parms.modem_group supplies the hp and
    /// dt values sent as ATHP and ATDT, each formatted as two uppercase hex digits.
    /// </summary>
    public static FairplayInfo FPInfo = new FairplayInfo();
    /// <summary>
    /// Minimum selector-chip firmware versions that GetMinimumFirmwareVersion returns for
    /// ScoreLinkII (1.14) and ScoreLinkPlus (1.1). SetPins compares against the same 1.14 figure,
    /// written as a literal, when it chooses the custom serial setup.
    /// </summary>
    readonly static double SLII_MINIMUM_PIC_VERSION_FOR_DOING_SERIAL_DECODING = 1.14;
    readonly static double SLPLUS_MINIMUM_PIC_VERSION_FOR_DOING_SERIAL_DECODING = 1.1;

    /// <summary>
    /// Serial device used instead of enumerating ports when the host hardware setting is PiBot.
    /// </summary>
    public const string SCORE_LINK_PLUS_SERIAL_PORT_NAME = "/dev/ttyS0";
    public const string SERIAL_PORT_NAME_FOR_TESTING_WINDOWS = "COM10";
    /// <summary>
    /// Same text as the inline '&gt;M5N1N' switch command that SetPins sends for several decode
    /// modes, ending in a carriage return.
    /// </summary>
    public const string PIC_COMAND_TO_CONNECT_PIC_TX_WITH_USB_RX = ">M5N1N\r";
    /// <summary>
    /// Slot state loaded by Start: _parms is the slot's entry from ConfigData.settings.parms, _bot
    /// the matching ConfigData.Bots entry and _slot its index. The static helpers that read these
    /// fields act on whichever slot Start loaded last, so Start has to load them before calling any
    /// of those helpers.
    /// </summary>
    static ConfigData.Parms _parms;
    static ConfigData.Bot _bot;
    static int _slot;

    #region SetPort

    /// <summary>
    /// Copies the hardware settings of the vendor configuration with this id into _parms and, if
    /// hardware is defined, sends the chip commands through SetPins. Unlike the Configuration
    /// overload, it sets modem_chan whenever a channel is configured, ignoring
    /// modem_switch_channel, and leaves modem_group_chan, the nonstandard serial string, special
    /// instructions, pattern and offset unchanged.
    /// </summary>
    public static void SetPort(int vendorConfigurationId)
    {
        Util.Debug.Print("Bot Configuration", $"SetPort VendorConfigurationId={vendorConfigurationId}");

        // .Result blocks the calling thread until the configuration lookup finishes; an exception
        // thrown by the lookup surfaces here wrapped in an AggregateException.
        Configuration configuration = ConfigurationBuilder
            .GetConfiguration(vendorConfigurationId)
            .Result;

        HardwareConfiguration hardwareConfiguration = configuration.HardwareConfiguration;

        // These values feed SetPins (INTERFACE, PIC_DECODE, POLARITY, SOURCE_SEL) and the later
        // baud-rate steps (speed). PIC_TEST is always reset to '0', so SetPins sends the test
        // setting as '>T0'.
        _parms.speed = hardwareConfiguration.BaudRateType.GetValue().Value;
        _parms.INTERFACE = hardwareConfiguration.SourceType.GetValue();
        _parms.PIC_DECODE = hardwareConfiguration.PicDecodeType.GetValue();
        _parms.PIC_TEST = "0";
        _parms.POLARITY = hardwareConfiguration.PolarityType.GetValue();
        _parms.SOURCE_SEL = hardwareConfiguration.DeviceSourceSelectionType.GetValue();

        // Optional values overwrite the stored ones only when the configuration has them, so a
        // missing modem id or channel keeps whatever the slot already held.
        if (hardwareConfiguration.ModemId != null)
            _parms.modem_sysid = hardwareConfiguration.ModemId.Value;

        if (hardwareConfiguration.ModemChannel != null)
            _parms.modem_chan = Convert.ToByte(hardwareConfiguration.ModemChannel.Value);

        // The read-timeout flag is stored as a byte, and the timeout itself falls back to 0 when
        // the configuration has none.
        _parms.frame_on_time = Convert.ToByte(hardwareConfiguration.HasReadTimeOut);
        _parms.frame_time = hardwareConfiguration.ReadTimeOut != null ? hardwareConfiguration.ReadTimeOut.Value : 0;

        // SetPins runs only when the configuration actually defines hardware; with
        // NO_HARDWARE_CONFIGURATION the parameters are updated but nothing is sent to the chip.
        bool wasDefined = hardwareConfiguration.HardwareConfigurationType != HardwareConfigurationType.NO_HARDWARE_CONFIGURATION;
        if (wasDefined)
            SetPins();
    }

    /// <summary>
    /// Same copy as the id-based overload, but from a configuration already loaded by the caller,
    /// with a few differences. It doesn't log, it respects a channel the user picked, and it also
    /// copies the nonstandard serial string, special-instruction id, special pattern and offset.
    /// Start calls it while the selector chip is in command mode, because SetPins sends commands
    /// straight away.
    /// </summary>
    public static void SetPort(Configuration configuration)
    {
        HardwareConfiguration hardwareConfiguration = configuration.HardwareConfiguration;

        _parms.speed = hardwareConfiguration.BaudRateType.GetValue().Value;
        _parms.INTERFACE = hardwareConfiguration.SourceType.GetValue();
        _parms.PIC_DECODE = hardwareConfiguration.PicDecodeType.GetValue();
        _parms.PIC_TEST = "0";
        _parms.POLARITY = hardwareConfiguration.PolarityType.GetValue();
        _parms.SOURCE_SEL = hardwareConfiguration.DeviceSourceSelectionType.GetValue();

        if (hardwareConfiguration.ModemId != null)
            _parms.modem_sysid = hardwareConfiguration.ModemId.Value;

        // The configured channel is applied only while modem_switch_channel still holds its
        // default value; once the user has chosen a channel, both modem_chan and modem_group_chan
        // keep theirs. modem_group_chan is the value ProgramRadio and the SiLabs setup program
        // into the radio.
        if (hardwareConfiguration.ModemChannel != null)
        {
            //if the user has switch preference enabled then set the bot chanel to switch preference
            if (_parms.modem_switch_channel == ConfigData.SWITCH_RF_CHANEL_DEFAULT_VALUE)
            {
                _parms.modem_chan = Convert.ToByte(hardwareConfiguration.ModemChannel.Value);
                _parms.modem_group_chan = _parms.modem_chan;
            }
        }

        _parms.frame_on_time = Convert.ToByte(hardwareConfiguration.HasReadTimeOut);
        _parms.frame_time = hardwareConfiguration.ReadTimeOut != null ? hardwareConfiguration.ReadTimeOut.Value : 0;

        _parms.NONSTANDARDSERIALCONFIG = hardwareConfiguration.NonStandardSerialConfiguration;
        _parms.requires_special_instructions = (int)hardwareConfiguration.SpecialInstructionsId;
        // A missing special pattern or offset falls back to 0; NONSTANDARDSERIALCONFIG above is
        // the string SetPins sends with '>S' for custom serial decoding on firmware 1.14 or later.
        _parms.special_pattern = hardwareConfiguration.SpecialPattern != null ? hardwareConfiguration.SpecialPattern.Value : 0;
        _parms.offset = hardwareConfiguration.Offset != null ? hardwareConfiguration.Offset.Value : 0;

        bool wasDefined = hardwareConfiguration.HardwareConfigurationType != HardwareConfigurationType.NO_HARDWARE_CONFIGURATION;
        if (wasDefined)
            SetPins();
    }

    #endregion

    /// <summary>
    /// Sends a command to the PIC up to 5 times until a successful response is acquired.  
    /// Returns the number of attempts that were left when the command was verified.
    /// If the command is not successful after 5 tries, return value will be 0.
    /// </summary>
    /// <param name="cmd">PIC command to send</param>
    public static int PICComm(string cmd)
    {
        // Talks through _bot.stream, so Start must have set that stream first. cmd must have at
        // least two characters, because the readback query is built from cmd[..2] and a shorter
        // string makes that range throw.
        int errorCount = 5;

        // Trace: for cmd '>I4' plus CR, the write is followed by the query '>I?' plus CR. The
        // reply, after RemoveSpecialCharacters, must equal the filtered command. Success on the
        // first try returns 5 and on the third try 3; five mismatches return 0 after five 100 ms
        // pauses.
        while (errorCount > 0)
        {
            // Send the command once
            Util.Send_Command(_bot.stream, cmd, 256, 1000, continuous: false);

            // Send the readback and see if it matches
            if (Util.RemoveSpecialCharacters(Encoding.UTF8.GetString(Util.Send_Command(_bot.stream, cmd[..2] + "?" + (char)13, 256, 1000, continuous: true))) == Util.RemoveSpecialCharacters(cmd))
                break;

            // Track how many attempts this command took to be verified
            --errorCount;

            // Wait a moment before trying again
            Thread.Sleep(millisecondsTimeout: 100);
        }

        // Only a complete failure is logged. SetPins treats any positive result as success and
        // stops its chain at the first 0.
        if (errorCount == 0)
        {
            Util.Debug.Print("Bot Configuration", "PIC Command "
                + Util.RemoveSpecialCharacters(cmd)
                + " failed");
        }

        return errorCount;
    }

    /// <summary>
    /// Asks a ScoreLinkII selector chip for its unique id with '&gt;U?', up to four times, stopping
    /// at the first usable reply. The first two characters of the reply are dropped and only an
    /// 8-character remainder is accepted, padded with '0000' to 12 characters. A reply shorter than
    /// two characters makes Substring throw, which is swallowed like any other failure, so the
    /// result stays empty when all four attempts fail.
    /// </summary>
    static string GetPICSerial()
    {
        string picSerial = "";
        for (int cnt = 4; cnt > 0 && picSerial == ""; cnt--)
        {
            try
            {
                var response = ScoreLinkII.PICComm("Bot Configuration", ">U?" + (char)13, true).Substring(2);
                if (response.Length == 8)
                    picSerial = "0000" + response;
            }
            catch
            {
            }
        }
        return picSerial;
    }

    #region SetPins

    /// <summary>
    /// Sends the selector-chip routing commands for the current interface, reading everything from
    /// _parms, so the chip must already be in command mode. ScoreLinkII and ScoreLinkPlusV2 get a
    /// fixed preamble and then switch commands chosen by INTERFACE and PIC_DECODE. Other bot types
    /// get the one-setting-per-command sequence, and only for interface type 1 when the chip passes
    /// its test query.
    /// </summary>
    public static void SetPins()
    {
        // interface_type must lie between 1 and the number of InterfaceType names. 0, which Start
        // sets when no PIC answered or no port was found, skips every command.
        if (_parms.interface_type >= 1 && _parms.interface_type <= Enum.GetNames(typeof(InterfaceType)).Length)
        {
            #region ScoreLink, SLII, or SLPLUS
            // ScoreLinkII and ScoreLinkPlusV2 share this block and are sent through ScoreLinkII's
            // helpers, which use ScoreLinkII.Stream rather than _bot.stream.
            if (_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString() || _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkPlusV2.ToString())
            {
                // Send ScoreLinkII's Unique Serial number into the core, if appliable
                if (_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString())
                {
                    // The stored serial is overwritten even when GetPICSerial gets no valid reply,
                    // in which case it becomes empty.
                    _parms.serial = GetPICSerial();
                    Util.Debug.Print("Bot Configuration", "ScoreLinkII Chip Unique ID: " + _parms.serial);
                }

                #region defines
                // Common preamble: the '>M0X0X' switch command, then the test setting, then the
                // decode mode. SLIIAndSLPSetPicDecoding gets the decode value together with
                // pic_version formatted with at most two decimals, so 1.14 is passed as '1.14' and
                // 1.10 as '1.1'.
                ScoreLinkII.PICSwitch("Bot Configuration", ">M0X0X" + (char)13);
                ScoreLinkII.PICComm("Bot Configuration", ">T" + _parms.PIC_TEST + (char)13);
                ScoreLinkII.SLIIAndSLPSetPicDecoding("Bot Configuration", _parms.PIC_DECODE, _parms.pic_version.ToString("0.##"));
                #endregion

                // INTERFACE is the source type copied from the configuration, and POLARITY is
                // spliced into most switch commands. For example, INTERFACE '2' with polarity p
                // sends '>I2', then '>M4' p '1N' and '>M1' p '4N', each ended by a carriage
                // return. An INTERFACE value matching no case sends nothing after the preamble.
                switch (_parms.INTERFACE)
                {
                    #region C
                    // Case C: decode '0' gets one polarity-dependent '>M8' command, and decode 'D'
                    // gets two fixed commands. Any other decode value sends nothing after the
                    // preamble.
                    case "C":
                        {
                            if (_parms.PIC_DECODE == "0") // 0 - Standard Serial Decoding
                            {
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M8" + _parms.POLARITY + "1N" + (char)13);
                            }

                            // Consolidated Digital Protocol Decoder
                            // PIC Jumper 7 are all OFF 
                            if (_parms.PIC_DECODE == "D")
                            {
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M8I6N" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M5N1N" + (char)13);
                            }
                        }
                        break;
                    #endregion

                    #region 2
                    // Case 2 selects the interface with a verified '>I2' before the two switch
                    // commands, independent of the decode mode.
                    case "2":
                        {
                            var picVal2 = ">M4" + _parms.POLARITY + "1N" + (char)13;
                            ScoreLinkII.PICComm("Bot Configuration", ">I2" + (char)13);
                            ScoreLinkII.PICSwitch("Bot Configuration", picVal2);
                            ScoreLinkII.PICSwitch("Bot Configuration", ">M1" + _parms.POLARITY + "4N" + (char)13);
                        }
                        break;
                    #endregion

                    #region 4
                    // Case 4: every decode value handled here first sends '>I4' through
                    // ScoreLinkII.PICComm. Decodes '7' and 'F' send identical switch commands, and
                    // a decode value not listed sends nothing after the preamble.
                    case "4":
                        {
                            // Standard Serial Decoding
                            if (_parms.PIC_DECODE == "0")
                            {
                                ScoreLinkII.PICComm("Bot Configuration", ">I4" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M4" + _parms.POLARITY + "1N" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M1" + _parms.POLARITY + "4N" + (char)13);
                            }

                            if (_parms.PIC_DECODE == "7")
                            {
                                ScoreLinkII.PICComm("Bot Configuration", ">I4" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M4" + _parms.POLARITY + "6N" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M5N1N" + (char)13);
                            }

                            if (_parms.PIC_DECODE == "F")
                            {
                                ScoreLinkII.PICComm("Bot Configuration", ">I4" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M4" + _parms.POLARITY + "6N" + (char)13);
                                ScoreLinkII.PICSwitch("Bot Configuration", ">M5N1N" + (char)13);
                            }

                            if (_parms.PIC_DECODE == "S")  // Custom Serial Decoding
                            {
                                ScoreLinkII.PICComm("Bot Configuration", ">I4" + (char)13);

                                // Version 1.14 and later defer to new setup instructions with 
                                if (_parms.pic_version >= 1.14)
                                {
                                    // Threshold trace: a chip reporting 1.14 or higher takes this
                                    // branch, while 1.13 takes the two-command setup below. Here
                                    // the '>M5N1N' switch and the '>S' command carrying the
                                    // configured string follow only when IsNullOrEmptyTrimmed is
                                    // false for NONSTANDARDSERIALCONFIG; otherwise only the first
                                    // switch command is sent.
                                    ScoreLinkII.PICSwitch("Bot Configuration", ">M4" + _parms.POLARITY + "6N" + (char)13); // TX from radio to nc
                                    if (!_parms.NONSTANDARDSERIALCONFIG.IsNullOrEmptyTrimmed())
                                    {
                                        ScoreLinkII.PICSwitch("Bot Configuration", ">M5N1N" + (char)13); // Connect the SCT chip to the PIC
                                        ScoreLinkII.PICComm("Bot Configuration", ">S" + _parms.NONSTANDARDSERIALCONFIG + (char)13);
                                    }
                                }
                                else // Old way of supporting setup instructions 
                                {
                                    ScoreLinkII.PICSwitch("Bot Configuration", ">M4" + _parms.POLARITY + "1N" + (char)13);
                                    ScoreLinkII.PICSwitch("Bot Configuration", ">M5N1N" + (char)13); // Radio to nc
                                }
                            }
                        }
                        break;
                    #endregion

                    #region X
                    // Case X sends two polarity-dependent switch commands and no '>I' selection.
                    case "X":
                        {
                            var picVal2 = ">M1" + _parms.POLARITY + "3N" + (char)13;
                            var picVal3 = ">M3" + _parms.POLARITY + "1N" + (char)13;
                            ScoreLinkII.PICSwitch("Bot Configuration", picVal2);
                            ScoreLinkII.PICSwitch("Bot Configuration", picVal3);
                        }
                        break;
                    #endregion

                    #region N
                    // Case N, like X, sends only switch commands: '>M1' p '5N' and then '>M5' p
                    // '1N'.
                    case "N":
                        {
                            ScoreLinkII.PICSwitch("Bot Configuration", ">M1" + _parms.POLARITY + "5N" + (char)13);
                            ScoreLinkII.PICSwitch("Bot Configuration", ">M5" + _parms.POLARITY + "1N" + (char)13);
                        }
                        break;
                        #endregion
                }
            }
            #endregion
            #region SLP II

            // The empty branch excludes the two types already handled above, so the older sequence
            // below runs only for the other bot types.
            if (_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString() || _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkPlusV2.ToString()) { }
            else
            {
                // The older chips are configured only for interface type 1, and only after the
                // test query is answered with '>T0'. The 100 ms pause separates that exchange from
                // the first setting.
                if (_parms.interface_type == 1 && Util.Send_Command(_bot.stream, ">T?" + (char)13, ">T0" + (char)13, 10))
                {
                    Thread.Sleep(100);
                    // Each setting is sent only if PICComm verified the one before it, in the
                    // fixed order interface, decode, test, source select, polarity. The first
                    // setting that fails five times ends the chain, and the settings after it are
                    // not sent.
                    if (PICComm(">I" + _parms.INTERFACE + (char)13) > 0)
                        if (PICComm(">D" + _parms.PIC_DECODE + (char)13) > 0)
                            if (PICComm(">T" + _parms.PIC_TEST + (char)13) > 0)
                                if (PICComm(">S" + _parms.SOURCE_SEL + (char)13) > 0)
                                    PICComm(">P" + _parms.POLARITY + (char)13);
                }
            }
            #endregion
        }
    }

    #endregion

    /// <summary>
    /// Programs a Laird radio reachable on stream. After the radio enters command mode, the serial
    /// number may first be read, then the system id, the group channel modem_group_chan and the
    /// antenna selection from _parms are written, and the radio is reset. If command mode can't be
    /// entered, nothing is written and only a log line records it.
    /// </summary>
    public static void ProgramRadio(Stream stream)
    {
        if (Util.Radio_EnterCommandMode(stream))
        {
            Util.Debug.Print("Bot Configuration", "Laird Radio in Command Mode");

            // Must run while the radio is in command mode and before Radio_Reset; it only acts for
            // ScoreLinkPlus on a USB address.
            SetBotSerialNumberFromLairdIfNecessary(_bot, _parms.scorelink_typ, _parms.scorelink_address);

            Util.Radio_SetSysID(stream, _parms.modem_sysid);
            Util.Radio_SetChan(stream, _parms.modem_group_chan);
            Util.Radio_SetAnt(stream, _parms.modem_ant_select);
            Util.Radio_Reset(stream);

            Util.Debug.Print("Bot Configuration", "Laird Radio Programmed");
        }
        else
            Util.Debug.Print("Bot Configuration", "Couldn't communicate with Laird Radio");
    }

    #region SERInterface

    /// <summary>
    /// Setup the port state and timeouts.
    /// </summary>
    public static bool SERInterface(ConfigData.Parms prms, ConfigData.Bot bt)
    {
        // Returns true once a new port object is stored in bt.SERserialport. The port is created
        // here but not opened, so callers open it and set their own baud rate. A missing port name
        // or an exception while creating the port gives false, and the exception is only logged.
        bool retVal = false;

        try
        {
            // Set the port name depending on hardware and process state
            if (ConfigData.settings.hardware == ConfigData.HardWareOptions.PiBot.ToString())
            {
                // PiBot hosts use the fixed ttyS0 device. Other hosts take the first name that
                // ScoreLinkII.ComPortNames lists; with none, the method returns false before
                // touching prms.port or bt.
                prms.port = SCORE_LINK_PLUS_SERIAL_PORT_NAME;
            }
            else
            {
                var comPorts = ScoreLinkII.ComPortNames();

                // Use the first available port
                if (comPorts.Count > 0)
                    prms.port = comPorts[0];
                else
                    return retVal;
            }

            // Configure the port if necessary
            if (bt.SERserialport == null)
            {
                // A new port is always created at _picBaud (57600) with 8 data bits, no parity and
                // one stop bit, whatever speed the slot is configured for.
                bt.SERserialport = new SerialPort(prms.port, _picBaud, Parity.None, 8, StopBits.One);
            }
            else
            {
                // An existing port is disposed and replaced rather than reused, so a stream taken
                // earlier from the old port's BaseStream can't be used after this call. The
                // property assignments that follow repeat the constructor's settings.
                bt.SERserialport.Dispose();
                bt.SERserialport = null;
                bt.SERserialport = new SerialPort(prms.port, _picBaud, Parity.None, 8, StopBits.One);
                bt.SERserialport.BaudRate = _picBaud;
                bt.SERserialport.Parity = Parity.None;
                bt.SERserialport.DataBits = 8;
                bt.SERserialport.StopBits = StopBits.One;
            }

            retVal = true;
        }
        catch (Exception s)
        {
            Util.Debug.Print("SER Interface Error " + s.Message);
        }
        return retVal;
    }

    #endregion

    #region HasPIC, HasLaird ...

    /// <summary>
    /// Probes the selector chip over the slot's serial port and records its firmware version in
    /// _parms.pic_version, which SetPins uses later. The port is opened at _picBaud and left open,
    /// and _bot.stream is replaced by the port's BaseStream. Returns true only when both a version
    /// and a second identifying reply were read; any exception is logged and gives false.
    /// </summary>
    private bool HasPIC()
    {
        bool retVal = false;
        try
        {
            try
            {
                // ScoreLinkII and ScoreLinkPlusV2 are probed through ScoreLinkII's helpers, which
                // read ScoreLinkII.Stream. Command mode is entered before the queries and left
                // after them.
                if (_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString() ||
                    _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkPlusV2.ToString())
                {
                    _bot.SERserialport.BaudRate = _picBaud;

                    if (!_bot.SERserialport.IsOpen)
                        _bot.SERserialport.Open();

                    _bot.stream = _bot.SERserialport.BaseStream;

                    ScoreLinkII.Stream = _bot.stream;
                    ScoreLinkII.EnterPICCmdMode(_parms.scorelink_address);
                    // The input buffer is cleared after command mode is entered, so bytes already
                    // waiting don't get mixed into the version reply.
                    _bot.SERserialport.DiscardInBuffer();

                    string ver = ScoreLinkII.PICComm("Bot Configuration", ">R?" + (char)13, true);
                    // The reply is cut at its first '>' and the next two characters are dropped: a
                    // reply such as 'xx>R1.15' becomes '1.15'. Without a '>' the version is empty
                    // and the probe fails.
                    ver = (ver.Length > 0 && ver.IndexOf(">") >= 0) ? ver.Substring(ver.IndexOf(">")).Substring(2) : "";
                    _parms.pic_version = Util.xval(ver);

                    string serialVal = ScoreLinkII.PICComm("Bot Configuration", ">B?" + (char)13, true);

                    // The '>B?' reply is trimmed the same way only when it contains '>'. A reply
                    // without one is kept unchanged, so any non-empty reply counts.
                    if (serialVal.IndexOf(">") != -1)
                        serialVal = (serialVal.Length > 2 && serialVal.IndexOf(">") >= 0) ? serialVal = serialVal.Substring(serialVal.IndexOf(">")).Substring(2) : "";

                    ScoreLinkII.ExitPICCmdMode(_parms.scorelink_address);

                    // Both replies must be non-empty for the chip to count as present.
                    if (ver != "" && serialVal != "")
                        retVal = true;
                }
                else
                {
                    // Older chips: the test query must be answered with '>T0' before the version
                    // and unique-id queries are sent, each after a 100 ms pause.
                    _bot.SERserialport.BaudRate = _picBaud;
                    if (!_bot.SERserialport.IsOpen)
                        _bot.SERserialport.Open();
                    _bot.stream = _bot.SERserialport.BaseStream;

                    if (Util.Send_Command(_bot.stream, ">T?" + (char)13, ">T0" + (char)13, 10))
                    {
                        Thread.Sleep(100);
                        string ver = Encoding.UTF8.GetString(Util.Send_Command(_bot.stream, ">R?" + (char)13, 128, 1000, false));
                        // The version reply must start with '>R' and be longer than four
                        // characters; everything after '>R' is logged and parsed with xval.
                        if (ver.Length > 4 && ver.Substring(0, 2) == ">R")
                        {
                            ver = ver.Substring(2);
                            Util.Debug.Print("Bot Configuration", "PIC Code Version: " + ver);
                            _parms.pic_version = Util.xval(ver);

                            Thread.Sleep(100);

                            string val = Encoding.UTF8.GetString(Util.Send_Command(_bot.stream, ">U?" + (char)13, 128, 1000, false));
                            // A unique-id reply of at least ten characters is accepted: its first
                            // two characters are dropped and '0000' is prefixed, so '>U12345678'
                            // becomes '000012345678'.
                            if (val.Length >= 10)
                            {
                                retVal = true;
                                _parms.serial = "0000" + val.Substring(2);
                                Util.Debug.Print("Bot Configuration", "SER Interface Serial number:" + _parms.serial);
                            }
                            else
                                retVal = false;
                        }
                        else
                            retVal = false;
                    }
                    else
                        Util.Debug.Print("Bot Configuration", "Can't communicate with PIC");
                }
            }
            catch (Exception exp)
            {
                Util.Debug.Print("Bot Configuration", "SER Interface Error - " + exp.Message + exp.StackTrace);
                retVal = false;
            }
        }
        catch (Exception ex)
        {
            Util.Debug.Print("Bot Configuration", "hasPIC Error  - " + ex.Message);
        }
        return retVal;
    }

    /// <summary>
    /// Checks for a Laird radio on the slot's port. The port is switched to LairdBaud and opened if
    /// needed, _bot.stream is replaced by its BaseStream, pending input is discarded and the radio
    /// is put into command mode. Success needs a non-empty result from Radio_ReadIRAM with
    /// arguments 128 and 6. The port is left open for the following ProgramRadio call, and
    /// exceptions are logged and give false.
    /// </summary>
    private bool HasLaird()
    {
        bool retVal = false;
        try
        {
            _bot.SERserialport.BaudRate = LairdBaud;
            if (!_bot.SERserialport.IsOpen)
                _bot.SERserialport.Open();
            _bot.stream = _bot.SERserialport.BaseStream;
            _bot.SERserialport.DiscardInBuffer();
            if (Util.Radio_EnterCommandMode(_bot.stream))
            {
                Util.Debug.Print("RF Modem in Command Mode");
                Thread.Sleep(100);
                var serial = Util.Radio_ReadIRAM(_bot.stream, 128, 6);
                if (serial.Length != 0)
                    retVal = true;
            }
        }
        catch (Exception exp)
        {
            Util.Debug.Print("hasLaird - " + exp.Message);
        }
        return retVal;
    }

    #endregion

    #region Start (main code for config)

    /// <summary>
    /// This function decides whether to support the Ethernet or the Serial Interface
    /// </summary>
    public void Start(object obj)
    {
        // Runs one configuration pass for the slot passed in obj, which must be a boxed int; the
        // object parameter matches ParameterizedThreadStart. configurationFailed collects failures
        // on the network paths and decides at the end whether init_needed is cleared.
        bool configurationFailed = false;
        _slot = (int)obj;

        // Loading _parms, _bot and _slot comes first because most helpers called below read these
        // static fields instead of taking the slot as a parameter.
        _parms = ConfigData.settings.parms[_slot];
        // init_started stays true until the end of the pass, where it is reset together with
        // delete_pending and bot_online.
        _parms.init_started = true;
        // The bot entry gets its number, vendor, code and team names from the settings, and its
        // stream is cleared, before _bot.Init() is called on it.
        ConfigData.Bots[_slot].botnum = _parms.botnumber;
        ConfigData.Bots[_slot].stream = null;
        ConfigData.Bots[_slot].sbvendor = _parms.sbvendor;
        ConfigData.Bots[_slot].sbvendorname = _parms.sbvendorname;
        ConfigData.Bots[_slot].sbcode = _parms.sbcode;
        ConfigData.Bots[_slot].home = _parms.home_teamname;
        ConfigData.Bots[_slot].visitor = _parms.visitor_teamname;
        _bot = ConfigData.Bots[_slot];
        _bot.Init();

        Util.Debug.Print("Bot Configuration", "Configuration Started");

        #region ConfigurationBuilder
        // .Result blocks until the vendor configuration is loaded; this one object is reused for
        // every SetPort call during the pass.
        Configuration configuration = ConfigurationBuilder
            .GetConfiguration(_parms.vendorConfiguration)
            .Result;
        #endregion ConfigurationBuilder

        // interface_type starts from the configuration and can be overwritten later: LNK forces 2,
        // a missing PIC or port forces 0, and an ETH address forces 10.
        _parms.interface_type = (byte)configuration.HardwareConfiguration.InterfaceType.GetValue().Value;

        // SET the ParmsMessage.InterfaceType Type based on the parms type;
        if (_parms.enabled && _parms.init_needed)
        {
            //Some bots are allowed to not be configured.
            if (_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString() ||
                _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkPlus.ToString() ||
                _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkSRSerial.ToString() ||
                _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkPlusV2.ToString() ||
                _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkIIV2.ToString())
            {
                //Wait for any streaming commands to come by
                if (_parms.scorelink_address == "SER" || _parms.scorelink_address == "LNK" || _parms.scorelink_address == "USB")
                {
                    // Serial addresses wait up to 5 seconds on init_wait when it exists; an
                    // exception from the wait, such as one from a disposed semaphore, is ignored
                    // and the pass continues.
                    try
                    {
                        if (_bot.init_wait != null)
                            _bot.init_wait.Wait(5000);
                    }
                    catch { }

                    #region Delimiter
                    // The star rows match the length of the delimiter text. For type 'ScoreLinkII'
                    // and address 'SER' the text is 'Bot Configuration, ScoreLinkII SER Mode', 39
                    // characters, so each row has 39 stars.
                    string delimiter = $"{"Bot Configuration"}, {_parms.scorelink_typ} {_parms.scorelink_address} Mode";
                    Util.Debug.Print(string.Join("", Enumerable.Repeat("*", delimiter.Length)));
                    Util.Debug.Print("Bot Configuration", $"{_parms.scorelink_typ} {_parms.scorelink_address} Mode");
                    Util.Debug.Print(string.Join("", Enumerable.Repeat("*", delimiter.Length)));
                    #endregion

                    // Success here only means a port name was found and a port object created. LNK
                    // then overrides the configuration with Laird settings: interface type 2, the
                    // fixed system id 0x47, the stored link channel and antenna 1.
                    if (SERInterface(_parms, _bot))
                    {
                        if (_parms.scorelink_address == "LNK")
                        {
                            Util.Debug.Print("Zalvimex Wireless Link Mode");
                            Util.Debug.Print("*****************************");
                            _parms.interface_type = 2;   // Needs to be a Laird (or R1000Wide or R1000SuperWide) 
                            _parms.modem_sysid = 0x47;
                            _parms.modem_chan = _parms.link_channel;
                            _parms.modem_ant_select = 0x01;
                        }

                        // HasPIC runs for TTL interfaces and for every ScoreLinkII or
                        // ScoreLinkPlusV2, whatever the interface. Besides checking that the chip
                        // is there, it stores pic_version, which SetPins needs. If no chip
                        // answers, interface_type becomes 0 so the switch below falls to its
                        // default.
                        if (_parms.interface_type == 1 ||
                            _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString() ||
                            _parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkPlusV2.ToString())
                        {
                            if (!HasPIC())
                            {
                                _parms.interface_type = 0; // disable interface for now till it shows up.
                            }
                        }
                    }
                    else
                    {
                        // Without a usable port, interface type 0 also sends the switch below to
                        // its default.
                        _parms.interface_type = 0;
                    }

                    // Each handled case puts the chip into command mode around SetPort, because
                    // SetPort sends the SetPins commands at once, then leaves command mode before
                    // talking to any radio.
                    switch (_parms.interface_type)
                    {
                        #region TTL

                        // TTL: after configuring, the port is switched to the configured speed
                        // from SetPort and its BaseStream captured, then the port is closed;
                        // SerialHandler later creates and opens its own port.
                        case 1:
                        case 6:
                            {
                                Util.Debug.Print("Bot Configuration", "SER - Scoreboard Data Source is SerialPort");

                                //If the interface was originally lost during a config
                                //Just get ready to do the config on the ScoreLink
                                ScoreLinkII.EnterPICCmdMode(_parms.scorelink_address);
                                SetPort(configuration);
                                ScoreLinkII.ExitPICCmdMode(_parms.scorelink_address);
                                _bot.SERserialport.BaudRate = _parms.speed;
                                _bot.stream = _bot.SERserialport.BaseStream;
                                _bot.SERserialport.Close();
                            }
                            break;

                        #endregion

                        #region Laird

                        // Laird: ScoreLinkII.Stream is pointed at the port and flushed before
                        // command mode. After the chip is set, HasLaird reopens the port at
                        // LairdBaud, _parms.speed becomes LairdBaud and ProgramRadio writes the
                        // radio settings. The port is closed here only when the radio answered.
                        case 2: // Laird Radio (normal, 1000wide or 1000superwid)
                            {
                                Util.Debug.Print("Bot Configuration", "SER - Scoreboard Data Source is Laird Radio");

                                if (!_bot.SERserialport.IsOpen)
                                    _bot.SERserialport.Open();
                                _bot.stream = _bot.SERserialport.BaseStream;

                                ScoreLinkII.Stream = _bot.stream;
                                ScoreLinkII.FlushData(ScoreLinkII.Stream);
                                ScoreLinkII.EnterPICCmdMode(_parms.scorelink_address);

                                SetPort(configuration);
                                ScoreLinkII.ExitPICCmdMode(_parms.scorelink_address);

                                if (HasLaird())
                                {
                                    _parms.speed = LairdBaud;
                                    _bot.SERserialport.BaudRate = _parms.speed;
                                    if (!_bot.SERserialport.IsOpen)
                                        _bot.SERserialport.Open();
                                    _bot.stream = _bot.SERserialport.BaseStream;
                                    ProgramRadio(_bot.stream);
                                    _bot.SERserialport.Close();
                                }
                                else
                                    Util.Debug.Print("Bot Configuration", "SER - Couldn't communicate with Laird Radio");
                            }
                            break;
                        #endregion

                        #region Digi Radio

                        // Digi: the port runs at DigiFairplayBaud and ScoreLinkII.Stream is
                        // flushed before the chip is set in command mode; the radio itself is then
                        // addressed with AT commands on the same stream.
                        case 3: // Digi Radio
                            {
                                Util.Debug.Print("Bot Configuration", "SER - Scoreboard Data Source is Digi Radio");

                                if (!_bot.SERserialport.IsOpen)
                                    _bot.SERserialport.Open();
                                _parms.speed = DigiFairplayBaud;
                                _bot.SERserialport.BaudRate = DigiFairplayBaud;
                                _bot.stream = _bot.SERserialport.BaseStream;

                                ScoreLinkII.Stream = _bot.stream;
                                ScoreLinkII.FlushData(ScoreLinkII.Stream);
                                ScoreLinkII.EnterPICCmdMode(_parms.scorelink_address);

                                SetPort(configuration);

                                ScoreLinkII.ExitPICCmdMode(_parms.scorelink_address);

                                // If AT command mode can't be entered, the slot is disabled and
                                // init_needed cleared, which also stops SerialHandler's loop,
                                // since that loop needs the slot enabled.
                                if (Util.AT_CommandMode(_bot.stream))
                                {
                                    SetBotSerialNumberFromDigiIfNecessary(_bot, _parms.scorelink_typ);

                                    Thread.Sleep(100);
                                    // The AT commands go out 100 ms apart. ATHP and ATDT take the
                                    // group's hp and dt as two hex digits, so 10 is sent as '0A';
                                    // ATWR stores the settings in the radio and ATCN leaves
                                    // command mode.
                                    Util.Send_Command(_bot.stream, "ATHP" + FPInfo.GroupInfo[_parms.modem_group].hp.ToString("X2") + (char)13, 16, 250, true);
                                    Thread.Sleep(100);
                                    Util.Send_Command(_bot.stream, "ATDT" + FPInfo.GroupInfo[_parms.modem_group].dt.ToString("X2") + (char)13, 16, 250, true);
                                    Thread.Sleep(100);
                                    Util.Send_Command(_bot.stream, "ATWR" + (char)13, 16, 250, true);
                                    Thread.Sleep(100);
                                    Util.Send_Command(_bot.stream, "ATCN" + (char)13, 16, 250, true);
                                    Util.Debug.Print("Bot Configuration", "Digi Radio Configured Group = " + _parms.modem_group);
                                }
                                else
                                {
                                    Util.Debug.Print("Bot Configuration", "Digi Radio not responding");
                                    _parms.enabled = false;
                                    _parms.init_needed = false;
                                }
                                _bot.SERserialport.Close();
                            }
                            break;

                        #endregion

                        #region Wireless

                        // Wireless receiver: after the chip is set and the port switched to the
                        // configured speed, a SiLabs radio must answer. Its inbound channel is set
                        // to modem_group_chan, and on success modem_chan follows it; any failure
                        // disables the slot and clears init_needed.
                        case 4:
                        case 5: // Wireless Receiver
                            {
                                Util.Debug.Print("Bot Configuration", "SER - Scoreboard Data Source is Wireless Receiver");

                                if (!_bot.SERserialport.IsOpen)
                                    _bot.SERserialport.Open();

                                ScoreLinkII.EnterPICCmdMode(_parms.scorelink_address);
                                SetPort(configuration);
                                ScoreLinkII.ExitPICCmdMode(_parms.scorelink_address);

                                _bot.SERserialport.BaudRate = _parms.speed;
                                _bot.stream = _bot.SERserialport.BaseStream;

                                if (Util.CheckSiLabsRadio(_bot.stream))
                                {
                                    //set the bot chanel to the user settings
                                    if (Util.ConfigureSiLabsRadioInBoundData(_bot.stream, _parms.modem_group_chan.ToString(), _parms.interface_type))
                                        _parms.modem_chan = _parms.modem_group_chan;
                                    else
                                    {
                                        _parms.enabled = false;
                                        _parms.init_needed = false;
                                    }
                                }
                                else
                                {
                                    Util.Debug.Print("Bot Configuration", "SER - Wireless receiver not found");
                                    _parms.enabled = false;
                                    _parms.init_needed = false;
                                }
                                _bot.SERserialport.Close();
                            }
                            break;
                        #endregion

                        // Interface 0 from a failed probe, or any value not listed, only logs;
                        // nothing is sent.
                        default:
                            {
                                Util.Debug.Print("Bot Configuration", "No Scoreboard Interface Found");
                            }
                            break;
                    }
                    // Cleared whichever case ran, including the default, so the serial path never
                    // leaves init_needed set for a later pass.
                    _parms.init_needed = false; // Reconfigure Serial is not necessary
                }

                #region Ethernet

                // ETH only sets interface type 10; its three-character address is too short for
                // the network branch below.
                if (_parms.scorelink_address == "ETH")
                {
                    Util.Debug.Print(_slot, "*****************************");
                    Util.Debug.Print(_slot, "Ethernet Port 1402 Mode");
                    Util.Debug.Print(_slot, "*****************************");
                    _parms.interface_type = 10;
                }
                #endregion

                // Addresses longer than four characters count as network addresses. The serial
                // keywords SER, LNK, USB and ETH are three characters each, so they never reach
                // this branch.
                if (_parms.scorelink_address != null && _parms.scorelink_address.Length > 4)
                {
                    // Any Network Mode

                    string delimiter = _parms.scorelink_desc + " Network Mode";
                    Util.Debug.Print(string.Join("", Enumerable.Repeat("*", delimiter.Length)));
                    Util.Debug.Print(_parms.scorelink_desc + " Network Mode");
                    Util.Debug.Print(string.Join("", Enumerable.Repeat("*", delimiter.Length)));

                    // ScoreLinkII is configured with ScoreLinkII.WebCall JSON requests; every
                    // other type goes through the ScoreLink JSON session further down.
                    if ((_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString()))
                    {
                        // The network chip's firmware version is parsed first and, when
                        // auto_240update is set, passed to the update check before any
                        // configuration request.
                        _parms.twoforty_version = Util.xval(ScoreLinkII.GetVersionDetail(_parms.scorelink_address));
                        Util.Debug.Print("Bot Configuration", "Network chip firmware version:" + _parms.twoforty_version.ToString());
                        if (ConfigData.settings.auto_240update)
                            TwoFortyUpdateCheck.Check(_parms.twoforty_version, _parms);

                        #region Ethernet SLII

                        // GPIO request setting GPIO12 to '1' and GPIO14 and GPIO15 to '0'; a valid
                        // reply is taken as the selector chip being in command mode. Later steps
                        // set GPIO15 to '1' again to leave command mode.
                        var testmode = JsonConvert.SerializeObject(new ScoreLinkII.GpioRoot(ScoreLinkII.Xpico240Pins.GPIO12.ToString(), ScoreLinkII.Xpico240PinStates.Open.ToString(), ScoreLinkII.Xpico240PinDirections.Read.ToString(), "1")
                        {
                            gpio = {
                              new ScoreLinkII.Gpio(ScoreLinkII.Xpico240Pins.GPIO14.ToString(),
                                  ScoreLinkII.Xpico240PinStates.Open.ToString(),
                                  ScoreLinkII.Xpico240PinDirections.Read.ToString(),"0"),
                                    new ScoreLinkII.Gpio(ScoreLinkII.Xpico240Pins.GPIO15.ToString(),
                                        ScoreLinkII.Xpico240PinStates.Open.ToString(),
                                        ScoreLinkII.Xpico240PinDirections.Read.ToString(),"0")
                            }
                        });
                        // The steps run in strict order, each only after a valid reply to the
                        // previous request: command mode, then the primary server at this
                        // computer's scorelink_nic on port 1402 with the cloud backup server on
                        // port 1402 as secondary. Serial is then set to 57600 in delay mode, the
                        // settings are saved and the chip rebooted. Any invalid reply sets
                        // configurationFailed and skips the rest.
                        if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, testmode)))
                        {
                            Util.Debug.Print("Bot Configuration", "Bot in command mode");

                            // Configure Primary and Secondary servers

                            if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.SetPrimaryServer(_parms.scorelink_nic, 1402, Credentials.Cloud.BackupServer_Address, 1402))))
                            {
                                Util.Debug.Print("Bot Configuration", "Bot's Primary Data Server set to " + _parms.scorelink_nic + ":1402");

                                if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.SetSerial("57600", "delay", "2", "02h", "04h"))))
                                {
                                    if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(new ScoreLinkII.SaveSettings()))))
                                    {

                                        if (ScoreLinkII.IsRebooting(ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.Reboot())))
                                        {
                                            // A fresh semaphore with count zero replaces
                                            // connect_wait, so the wait below succeeds only if
                                            // another thread releases it within 60 seconds after
                                            // the reboot.
                                            _bot.connect_wait = new SemaphoreSlim(0);

                                            Util.Debug.Print("Bot Configuration", "Bot reboot");
                                            Util.Debug.Print("Bot Configuration", "Waiting for " + _parms.scorelink_typ + " to Connect");

                                            if (_bot.connect_wait.Wait(60000)) // Wait till we connect
                                            {
                                                try
                                                {
                                                    // After the reconnect, ScoreLinkII.Stream takes
                                                    // whatever stream the bot now holds, and that stream
                                                    // is flushed before the version query.
                                                    Thread.Sleep(500);
                                                    Util.Debug.Print("Bot Configuration", _parms.scorelink_typ + " Connected - " + _bot.stream.CanRead);
                                                    ScoreLinkII.Stream = _bot.stream;
                                                    ScoreLink.Flush(_bot.stream);

                                                    Thread.Sleep(100);
                                                    // Up to five version queries, with 500 ms pauses
                                                    // after each failure. A reply is accepted when, with
                                                    // its first two characters dropped, xval gives a
                                                    // value above 0. A reply shorter than two characters
                                                    // throws in Substring and counts as a failed
                                                    // attempt.
                                                    int tryAgain = 5;
                                                    bool gotOne = false;
                                                    string ver = "";
                                                    while (tryAgain > 0 && !gotOne)
                                                    {
                                                        try
                                                        {
                                                            ver = ScoreLinkII.PICComm("Bot Configuration", ">R?" + (char)13, true).Substring(2);

                                                            if (Util.xval(ver) > 0)
                                                                gotOne = true;
                                                            else
                                                                Thread.Sleep(500);
                                                        }
                                                        catch
                                                        {
                                                            Thread.Sleep(500);
                                                        }

                                                        tryAgain--;
                                                    }

                                                    if (gotOne)
                                                    {
                                                        Thread.Sleep(100);
                                                        _parms.pic_version = Util.xval(ver);
                                                        Util.Debug.Print("Bot Configuration", "Selector chip firmware version: " + _parms.pic_version.ToString());

                                                        // Note: xpico's read parameter maxes out at 127 decimal so set the limit to that
                                                        switch (_parms.interface_type)
                                                        {
                                                            #region Ethernet TTL

                                                            // TTL over Ethernet only needs SetPort while the
                                                            // chip is still in command mode; the chip is
                                                            // released afterward only when the configuration's
                                                            // interface type asks for it.
                                                            case 1:
                                                            case 6:
                                                                {
                                                                    Util.Debug.Print("Bot Configuration", "Ethernet - Scoreboard Data Source is TCP");
                                                                    SetPort(configuration);
                                                                }
                                                                break;
                                                            #endregion

                                                            #region Ethernet TTL to laird                                                    
                                                            // Laird over Ethernet: SetPort runs in command mode,
                                                            // then GPIO15 is set to '1' to leave it so the
                                                            // network stream reaches the radio. _parms.speed
                                                            // becomes LairdBaud, which the final SetSerial uses,
                                                            // and ProgramRadio writes the radio. A failed
                                                            // release is only logged, and the 1000 ms pause
                                                            // follows either way.
                                                            case 2:
                                                                { //Laird
                                                                    Util.Debug.Print("Bot Configuration", " Ethernet - Scoreboard Data Source is Wireless Laird Radio");
                                                                    SetPort(configuration);

                                                                    // Step 2- Exit the PIC Command mode
                                                                    var json = new ScoreLinkII.GpioRoot(ScoreLinkII.Xpico240Pins.GPIO15.ToString(),
                                                                      ScoreLinkII.Xpico240PinStates.Open.ToString(), ScoreLinkII.Xpico240PinDirections.Read.ToString(), "1");

                                                                    if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(json))))
                                                                    {
                                                                        _parms.speed = LairdBaud;

                                                                        // Step 3 - Switch our transmit packets to the Laird Radio
                                                                        if (Util.Radio_EnterCommandMode(_bot.stream))
                                                                        {
                                                                            Util.Debug.Print("Bot Configuration", " Wireless Radio in Command Mode");
                                                                            Thread.Sleep(100);
                                                                        }
                                                                        ProgramRadio(_bot.stream);
                                                                    }
                                                                    else
                                                                        Util.Debug.Print("Bot Configuration", " Ethernet - PIC Didn't exit command mode");
                                                                    Thread.Sleep(1000);
                                                                }
                                                                break;
                                                            #endregion

                                                            #region Ethernet TTL to digi
                                                            // Digi over Ethernet follows the Laird pattern with
                                                            // AT commands. Here a failed command-mode release
                                                            // marks the pass as failed, while a Digi radio that
                                                            // doesn't respond is only logged.
                                                            case 3: // Digi Fairplay Modem
                                                                {
                                                                    Util.Debug.Print("Bot Configuration", " Ethernet - Scoreboard Data Source is Wireless Digi Radio");
                                                                    SetPort(configuration);

                                                                    // Step 2- Exit the PIC Command mode
                                                                    var json = new ScoreLinkII.GpioRoot(ScoreLinkII.Xpico240Pins.GPIO15.ToString(),
                                                                      ScoreLinkII.Xpico240PinStates.Open.ToString(), ScoreLinkII.Xpico240PinDirections.Read.ToString(), "1");

                                                                    if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(json))))
                                                                    {
                                                                        _parms.speed = DigiFairplayBaud;

                                                                        if (Util.AT_CommandMode(_bot.stream))
                                                                        {
                                                                            Thread.Sleep(100);
                                                                            Util.Send_Command(_bot.stream, "ATHP" + FPInfo.GroupInfo[_parms.modem_group].hp.ToString("X2") + (char)13, 16, 250, true);
                                                                            Thread.Sleep(100);
                                                                            Util.Send_Command(_bot.stream, "ATDT" + FPInfo.GroupInfo[_parms.modem_group].dt.ToString("X2") + (char)13, 16, 250, true);
                                                                            Thread.Sleep(100);
                                                                            Util.Send_Command(_bot.stream, "ATWR" + (char)13, 16, 250, true);
                                                                            Thread.Sleep(100);
                                                                            Util.Send_Command(_bot.stream, "ATCN" + (char)13, 16, 250, true);
                                                                            Util.Debug.Print("Bot Configuration", " Digi Wireless Radio Configured Group = " + _parms.modem_group);
                                                                        }
                                                                        else
                                                                        {
                                                                            Util.Debug.Print("Bot Configuration", " Ethernet - Digi Wireless Radio not responding");
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        Util.Debug.Print("Bot Configuration", " Ethernet - PIC Didn't exit command mode");
                                                                        configurationFailed = true;
                                                                    }
                                                                    Thread.Sleep(1000);
                                                                }
                                                                break;
                                                            #endregion

                                                            #region ethernet TTL to 1000 
                                                            // Wireless receiver over Ethernet: after leaving
                                                            // command mode, the network chip's serial settings
                                                            // are sent again with the configured speed before
                                                            // the SiLabs radio is checked. A failed SetSerial
                                                            // marks the pass as failed; a radio that is missing
                                                            // or can't be configured disables the slot instead.
                                                            case 4:
                                                            case 5: // Wireless Network Receiver (normal or 1000wide or 1000superwide)
                                                                {
                                                                    Util.Debug.Print("Bot Configuration", " Ethernet - Scoreboard Data Source is Wireless Receiver");
                                                                    SetPort(configuration);

                                                                    var json = new ScoreLinkII.GpioRoot(ScoreLinkII.Xpico240Pins.GPIO15.ToString(),
                                                                      ScoreLinkII.Xpico240PinStates.Open.ToString(), ScoreLinkII.Xpico240PinDirections.Read.ToString(), "1");

                                                                    //Step 2- Exit the PIC Command mode
                                                                    if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(json))))
                                                                    {
                                                                        // A separate EthSerial is loaded here because this
                                                                        // SetSerial has to happen before the radio check,
                                                                        // ahead of the general serial step after the switch.
                                                                        EthSerial serialCofigNetwork = new EthSerial(_parms.vendorConfiguration);

                                                                        //Step 3- Set the port again!!!  (because the read counter can overflow at 127)
                                                                        if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.SetSerial(_parms.speed.ToString(), serialCofigNetwork.Mode, serialCofigNetwork.Delay, serialCofigNetwork.StartChar, serialCofigNetwork.StopChar))))
                                                                        {
                                                                            //Step 4- Make sure the Wireless Receiver is there!!
                                                                            if (Util.CheckSiLabsRadio(_bot.stream))
                                                                            {
                                                                                //set the bot chanel to the user settings
                                                                                if(Util.ConfigureSiLabsRadioInBoundData(_bot.stream, _parms.modem_group_chan.ToString(), _parms.interface_type))
                                                                                    _parms.modem_chan = _parms.modem_group_chan;
                                                                                else
                                                                                {
                                                                                    _parms.enabled = false;
                                                                                    _parms.init_needed = false;
                                                                                }

                                                                            }
                                                                            else
                                                                            {
                                                                                Util.Debug.Print("Bot Configuration", " Ethernet - Wireless receiver not responding");
                                                                                _parms.enabled = false;
                                                                                _parms.init_needed = false;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            configurationFailed = true;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        Util.Debug.Print("Bot Configuration", " Ethernet - PIC Didn't exit command mode");
                                                                        configurationFailed = true;
                                                                    }
                                                                }
                                                                break;
                                                                #endregion
                                                        }

                                                        // Pic and WirelessReceiverNoConfiguration need an
                                                        // extra GPIO15 release here, because none of the
                                                        // cases above does it for them.
                                                        if (InterfaceTypeNeedsToExitCommandMode(configuration.HardwareConfiguration.InterfaceType))
                                                        {
                                                            var json = new ScoreLinkII.GpioRoot(ScoreLinkII.Xpico240Pins.GPIO15.ToString(),
                                                                     ScoreLinkII.Xpico240PinStates.Open.ToString(), ScoreLinkII.Xpico240PinDirections.Read.ToString(), "1");

                                                            if (!ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(json))))
                                                            {
                                                                Util.Debug.Print("Bot Configuration", " Ethernet - PIC Didn't exit command mode");
                                                                configurationFailed = true;
                                                            }
                                                        }

                                                        //Step 5: last thing is to turn the baud rate back to 57600
                                                        EthSerial serialConfig = new EthSerial(_parms.vendorConfiguration);

                                                        // _parms.speed here is the configured baud from
                                                        // SetPort, or LairdBaud or DigiFairplayBaud after a
                                                        // radio case. Mode, delay and the start and stop
                                                        // characters come from the vendor's EthSerial
                                                        // settings.
                                                        if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address,
                                                            ScoreLinkII.SetSerial(_parms.speed.ToString(),
                                                            serialConfig.Mode, serialConfig.Delay, serialConfig.StartChar, serialConfig.StopChar))))
                                                        {
                                                            // BackToCloud points the primary server back at the
                                                            // cloud bot server, with the backup server as
                                                            // secondary. The settings are saved and the chip
                                                            // rebooted; the reboot reply is not checked.
                                                            if (_parms.BackToCloud)
                                                            {
                                                                if (ScoreLinkII.IsValid(
                                                                    ScoreLinkII.WebCall(_parms.scorelink_address,
                                                                    ScoreLinkII.SetPrimaryServer(
                                                                        Credentials.Cloud.BOTServer_Address,
                                                                        1402, Credentials.Cloud.BackupServer_Address, 1402))))
                                                                {
                                                                    Util.Debug.Print("Bot Configuration", "Primary server set back to cloud server");
                                                                }
                                                                else
                                                                    configurationFailed = true;
                                                            }

                                                            // Step 6: Save the settings
                                                            if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(new ScoreLinkII.SaveSettings()))))
                                                            {
                                                                Util.Debug.Print("Bot Configuration", "NetworkChip configuration set to: ");
                                                                Util.Debug.Print("                   Baud:" + _parms.speed.ToString());
                                                                Util.Debug.Print("                   Mode:" + serialConfig.Mode);
                                                                Util.Debug.Print("                   Delay:" + serialConfig.Delay);
                                                                Util.Debug.Print("                   StartChar:" + serialConfig.StartChar);
                                                                Util.Debug.Print("                   StopChar:" + serialConfig.StopChar);

                                                            }
                                                            else
                                                                configurationFailed = true;

                                                            // Step 7: Reboot the Bot    
                                                            ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.Reboot());
                                                        }
                                                        else
                                                            configurationFailed = true;
                                                    }
                                                    else
                                                        configurationFailed = true;
                                                }
                                                catch (Exception exp)
                                                {
                                                    Util.Debug.Print("Bot Configuration", "An Error during connection: message: " + exp.Message);
                                                    configurationFailed = true;
                                                }
                                                // init_wait is released after the connected branch,
                                                // whether it finished or threw, and also when the
                                                // bot never connected.
                                                if (_bot.init_wait != null)
                                                    _bot.init_wait.Release();
                                            }
                                            else
                                            {
                                                Util.Debug.Print("Bot Configuration", " ScoreLinkII Did Not Connect");
                                                if (_bot.init_wait != null)
                                                    _bot.init_wait.Release();
                                                configurationFailed = true;
                                            }
                                        }
                                        else
                                            configurationFailed = true;
                                    }
                                    else
                                        configurationFailed = true;
                                }
                                else
                                    configurationFailed = true;
                            }
                            else
                                configurationFailed = true;
                        }
                        else
                            configurationFailed = true;

                        #endregion
                    }
                    else
                    {
                        #region Ethernet ScoreLink
                        // Open Network Connection
                        if (ScoreLink.OpenJSON(_parms.scorelink_address, Credentials.ScoreLink.xPico_Password, !ConfigData.CancelToken.IsCancellationRequested, !ConfigData.CancelToken.IsCancellationRequested) >= 0)
                        {
                            // Ensure we have the correct settings (do this if we can't find the dev_type in report)
                            UpdateParmsValuesFromConfiguration(configuration);

                            // ScoreLink network path: an OpenJSON result below 0 skips this whole
                            // block without marking a failure. Before the report, the parameters
                            // are refreshed from the configuration without sending chip commands.
                            // The device report then supplies the device type and serial number.
                            ScoreLink.ReportRoot reportRoot = ScoreLink.DoReport();

                            Util.Debug.Print("Bot Configuration", "ScoreLink Device type:" + reportRoot.report.device_type);
                            _parms.device_type = reportRoot.report.device_type;

                            Util.Debug.Print("Bot Configuration", "ScoreLink Firmware version:" + reportRoot.report.firmware_version);
                            _parms.serial = reportRoot.serial_num;
                            Util.Debug.Print("Bot Configuration", "ScoreLink Interface Serial number:" + _parms.serial);

                            // Devices other than UDS1100 go through a reboot cycle. The primary
                            // server is set to this computer, serial to _picBaud in delay mode,
                            // then the device reboots and the session closes. This program's
                            // existing BOT connection for the bot is then stopped, and the pass
                            // waits for the rebooted device to connect.
                            if (_parms.device_type != "UDS1100")
                            {
                                // Step 1: Set the primary server to the nic computer, secondary will be the backup server

                                ScoreLink.Send(ScoreLink.SetPrimaryServer(_parms.scorelink_nic, 1402, Credentials.Cloud.BackupServer_Address, 1402), 10);
                                ScoreLink.Send(ScoreLink.SetSerial(_picBaud.ToString(), "delay", "2", "02h", "04h"), 10); //smaller config to start
                                ScoreLink.Send(ScoreLink.Reboot(), 10);
                                ScoreLink.CloseJSON();

                                // First find the Network Client and Stop it.
                                for (int i = 0; i < BOTClient.Clients.Count; i++)
                                {
                                    BOTClient bc = (BOTClient)BOTClient.Clients[i];
                                    // Only a client for the same bot number whose connection type
                                    // starts with "BOT" (the box's own connection) is stopped, and only the first
                                    // such client.
                                    if (_bot != null && bc.Bot != null && _bot.botnum == bc.Bot.botnum)
                                    {
                                        if (bc.ConnectType.Substring(0, 3) == ConfigData.ConnectionTypes.BOT.ToString())
                                        {
                                            bc.Stop();
                                            break;
                                        }
                                    }
                                }

                                // Fresh zero-count semaphore, so the wait only succeeds if another
                                // thread releases it within the 30 seconds.
                                _bot.connect_wait = new SemaphoreSlim(0);
                                if (_bot.connect_wait.Wait(30000))     // Wait 30 seconds till we connect at 57600
                                {
                                    ScoreLink.Flush(_bot.stream);

                                    // Only interface types 1, 2 and 3 are configured here; every
                                    // other value, including 4, 5, 6 and 0, lands in the default
                                    // case.
                                    switch (_parms.interface_type)
                                    {
                                        case 1: // TTL
                                            {
                                                // Networked Laird Mode
                                                Util.Debug.Print("Bot Configuration", "Ethernet - Scoreboard Data Source is TCP");
                                                SetPort(configuration);
                                            }
                                            break;

                                        // The radio is programmed over the network stream, and
                                        // _parms.speed becomes LairdBaud before ProgramRadio, so
                                        // the final SetSerial uses that rate.
                                        case 2: // Laird Radio (normal, 1000wide or 1000superwide)
                                            {
                                                // Networked Wireless Laird Radio
                                                Util.Debug.Print("Bot Configuration", "Ethernet - Scoreboard Data Source is Laird");
                                                if (Util.Radio_EnterCommandMode(_bot.stream))
                                                {
                                                    Util.Debug.Print("Bot Configuration", "RF Modem in Command Mode");
                                                    Thread.Sleep(100);
                                                }
                                                SetPort(configuration);
                                                _parms.speed = LairdBaud;
                                                ProgramRadio(_bot.stream);

                                                Thread.Sleep(1000);
                                            }
                                            break;

                                        // SetPort runs first and _parms.speed is then set to
                                        // DigiFairplayBaud, which the final SetSerial uses. An
                                        // unresponsive radio is only logged and doesn't fail the
                                        // pass.
                                        case 3: // Digi Fairplay Modem
                                            {
                                                Util.Debug.Print("Bot Configuration", "Ethernet - Scoreboard Data Source is Digi XBee");
                                                // Networked Digi XBee Modem
                                                SetPort(configuration);
                                                _parms.speed = DigiFairplayBaud;

                                                if (Util.AT_CommandMode(_bot.stream))
                                                {
                                                    Thread.Sleep(100);
                                                    Util.Send_Command(_bot.stream, "ATHP" + FPInfo.GroupInfo[_parms.modem_group].hp.ToString("X2") + (char)13, 16, 250, true);
                                                    Thread.Sleep(100);
                                                    Util.Send_Command(_bot.stream, "ATDT" + FPInfo.GroupInfo[_parms.modem_group].dt.ToString("X2") + (char)13, 16, 250, true);
                                                    Thread.Sleep(100);
                                                    Util.Send_Command(_bot.stream, "ATWR" + (char)13, 16, 250, true);
                                                    Thread.Sleep(100);
                                                    Util.Send_Command(_bot.stream, "ATCN" + (char)13, 16, 250, true);
                                                    Util.Debug.Print("Bot Configuration", "Digi Wireless Configured Group = " + _parms.modem_group);
                                                }
                                                else
                                                {
                                                    Util.Debug.Print("Bot Configuration", "Ethernet - Digi XBee not responding");
                                                }

                                                Thread.Sleep(1000);
                                            }
                                            break;

                                        // When the configuration isn't locked (lock_config 0), the
                                        // stored address falls back to 'SER', so later passes
                                        // treat the bot as a serial one.
                                        default:
                                            {
                                                if (_parms.lock_config == 0)
                                                {
                                                    _parms.scorelink_address = "SER";
                                                }
                                                Util.Debug.Print("Bot Configuration", "Interface Communication Failed");
                                                Util.Debug.Print("Bot Configuration", "Are ScoreLink jumpers correct?");
                                                ScoreLink.Close();
                                            }
                                            break;
                                    }
                                    // The session is reopened after the switch to send the final
                                    // serial settings, built from _parms.speed and the vendor's
                                    // EthSerial values. The optional cloud server, a reboot and
                                    // the init_wait release follow.
                                    ScoreLink.Close();
                                    ScoreLink.OpenJSON(_parms.scorelink_address, Credentials.ScoreLink.xPico_Password, !ConfigData.CancelToken.IsCancellationRequested, !ConfigData.CancelToken.IsCancellationRequested);

                                    EthSerial serialConfig = new EthSerial(_parms.vendorConfiguration);

                                    ScoreLink.Send(ScoreLink.SetSerial(_parms.speed.ToString(), serialConfig.Mode, serialConfig.Delay, serialConfig.StartChar, serialConfig.StopChar), 10);
                                    Util.Debug.Print("Bot Configuration", "Interface set to " + _parms.speed.ToString());
                                    Util.Debug.Print("    Mode:" + serialConfig.Mode);
                                    Util.Debug.Print("    delay:" + serialConfig.Delay);
                                    Util.Debug.Print("    startchar:" + serialConfig.StartChar);
                                    Util.Debug.Print("    stopchar:" + serialConfig.StopChar);

                                    if (_parms.BackToCloud)
                                    {
                                        ScoreLink.Send(ScoreLink.SetPrimaryServer(Credentials.Cloud.BOTServer_Address, 1402, Credentials.Cloud.BackupServer_Address, 1402), 10);
                                        Util.Debug.Print("Bot Configuration", "Primary server set back to cloud server");
                                    }
                                    ScoreLink.Send(ScoreLink.Reboot(), 10);
                                    ScoreLink.CloseJSON();

                                    _bot.init_wait.Release();
                                }
                                else
                                {
                                    Util.Debug.Print("Bot Configuration", "BOT failed to init connect");
                                    configurationFailed = true;
                                }
                            }
                            else
                            // for UDS1100 do not run ethernet baud (that needs to be surgically fixed in PLUS)
                            {
                                // UDS1100 skips the reboot cycle. It gets one SetSerial through
                                // the overload that also takes the interface mode, then the
                                // primary server chosen by BackToCloud, then a reboot.
                                Util.Debug.Print(_slot, "BOT is a UDS1100");
                                {
                                    EthSerial serialConfig = new EthSerial(_parms.vendorConfiguration);
                                    ScoreLink.Send(ScoreLink.SetSerial(serialConfig.IntMode, _parms.speed.ToString(), serialConfig.Mode, serialConfig.Delay, serialConfig.StartChar, serialConfig.StopChar), 10);
                                    Util.Debug.Print("Bot Configuration", "Interface set to " + _parms.speed.ToString());
                                    Util.Debug.Print("    InterfaceMode:" + serialConfig.IntMode);
                                    Util.Debug.Print("    Mode:" + serialConfig.Mode);
                                    Util.Debug.Print("    delay:" + serialConfig.Delay);
                                    Util.Debug.Print("    startchar:" + serialConfig.StartChar);
                                    Util.Debug.Print("    stopchar:" + serialConfig.StopChar);
                                }

                                // With BackToCloud the cloud bot server becomes primary, otherwise
                                // this computer's scorelink_nic; the backup server is secondary in
                                // both cases.
                                ScoreLink.Send(ScoreLink.SetPrimaryServer(_parms.BackToCloud ? Credentials.Cloud.BOTServer_Address : _parms.scorelink_nic, 1402, Credentials.Cloud.BackupServer_Address, 1402), 10);
                                if (_parms.BackToCloud)
                                {
                                    Util.Debug.Print("Bot Configuration", "Primary server set back to cloud server");
                                }
                                ScoreLink.Send(ScoreLink.Reboot(), 10);
                                ScoreLink.CloseJSON();
                            }
                        }
                        #endregion
                    }
                }

                // Settings are written after every configurable pass, before the slot's
                // configuration thread reference is cleared.
                ConfigData.WriteSettings();

                if (_parms.scorelink_typ == "")
                {
                    ConfigData.settings.parms[_slot].enabled = false;
                    ConfigData.settings.parms[_slot].init_needed = false;
                    ConfigData.WriteSettings();
                    Util.Debug.Print("Bot Configuration", "Configuration Failed - No Interface Selected");
                }
                ConfigData.Bots[_slot].thread = null;
            }
            else
            {
                // Reached when the bot type is not one of the five configurable ScoreLink types.
                Util.Debug.Print("Bot Configuration", "No Interface Selected");
            }
        }

        // Deletion: for network addresses, the device's primary server is first set back to the
        // cloud bot server, then the slot is reset to defaults and saved. ScoreLinkII runs set,
        // save and reboot, each only after a valid reply; other types only set and reboot in a
        // JSON session. Serial bots go straight to the reset.
        if (_parms.enabled && _parms.delete_pending)
        {
            if (_parms.scorelink_address != null && _parms.scorelink_address.Length > 4)
            {
                // Only reconfigure on ethernet
                Util.Debug.Print("Bot Configuration", "Resetting Config on " + _parms.scorelink_desc);

                if (_parms.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString())
                {
                    if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.SetPrimaryServer(Credentials.Cloud.BOTServer_Address, 1402, Credentials.Cloud.BackupServer_Address, 1402))))
                    {
                        if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(_parms.scorelink_address, JsonConvert.SerializeObject(new ScoreLinkII.SaveSettings()))))
                        {
                            if (ScoreLinkII.IsRebooting(ScoreLinkII.WebCall(_parms.scorelink_address, ScoreLinkII.Reboot())))
                            {
                            }
                        }
                    }
                }
                else
                {
                    if (ScoreLink.OpenJSON(_parms.scorelink_address, Credentials.ScoreLink.xPico_Password, !ConfigData.CancelToken.IsCancellationRequested, !ConfigData.CancelToken.IsCancellationRequested) >= 0)
                    {
                        ScoreLink.Send(ScoreLink.SetPrimaryServer(Credentials.Cloud.BOTServer_Address, 1402, Credentials.Cloud.BackupServer_Address, 1402), 10);
                        ScoreLink.Send(ScoreLink.Reboot(), 10);
                        ScoreLink.CloseJSON();
                    }
                }
            }
            // reset all parms;
            ConfigData.DefaultSlotConfig(_slot);
            ConfigData.WriteSettings();
            Util.Debug.Print("Bot Configuration", "Deleted");
        }

        // init_needed is cleared only when no network step failed, so a failed pass leaves it set.
        // delete_pending, init_started and bot_online are reset every time, and the settings are
        // written once more.
        if (!configurationFailed)
        {
            _parms.init_needed = false;
        }
        _parms.delete_pending = false;

        _parms.init_started = false;
        _parms.bot_online = false;

        Util.Debug.Print("Bot Configuration", "Bot Configuration Ended");

        ConfigData.WriteSettings();
    }

    #endregion

    #region Handler (SER Interface)

    /// <summary>
    /// SerialHandler keeps a serial bot client running for the slot while its serial interface is enabled.
    /// </summary>
    public async void SerialHandler(object obj)
    {
        // obj is the boxed slot index. The handler works on the slot's settings and bot entries
        // directly, not on the static fields, so it doesn't depend on which slot Start loaded
        // last.
        int slot = (int)obj;
        ConfigData.Parms parms = ConfigData.settings.parms[slot];
        ConfigData.Bot bot = ConfigData.Bots[slot];

        // Init runs before the identity fields are copied in, so the copied values are the ones
        // left on the bot.
        bot.Init();

        // Needed for the clientid to make sense!
        bot.botnum = parms.botnumber;
        bot.sbvendor = parms.sbvendor;
        bot.sbvendorname = parms.sbvendorname;
        bot.sbcode = parms.sbcode;
        bot.home = parms.home_teamname;
        bot.visitor = parms.visitor_teamname;
        #region Loop
        // The loop checks again every 5 seconds while the slot stays enabled, configured, not
        // emulated, on a SER or USB address, with a bot type set and no update check running. If
        // any of these changes, the loop ends and serialthread is cleared; LNK addresses never run
        // here.
        while (parms.enabled &&
            !parms.init_needed &&
            !parms.emulate &&
            (parms.scorelink_address == "SER" || parms.scorelink_address == "USB") &&
            parms.scorelink_typ != "" &&
            !ConfigData.settings.update_check_in_progress)
        {
            try
            {
                // Each pass recreates the port through SERInterface, opens it and switches it to
                // the configured speed. bot_online is published to the web socket server as
                // lowercase 'true' or 'false'.
                if (SERInterface(parms, bot))
                {
                    parms.bot_online = true;
                    Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Bot_Online, parms.bot_online.ToString().ToLower());

                    if (!bot.SERserialport.IsOpen)
                        bot.SERserialport.Open();

                    bot.SERserialport.BaudRate = parms.speed;
                    bot.stream = bot.SERserialport.BaseStream;

                    bot.botnum = parms.botnumber;

                    // Do we already have a client for this slot?
                    bool found = false;
                    // A client already listed for this bot number is removed and disposed, and a
                    // new SER client is added and started in its place; only the first match is
                    // replaced. Without a match, a new client is simply added and started.
                    for (int i = 0; i < BOTClient.Clients.Count; i++)
                    {
                        BOTClient bc = (BOTClient)BOTClient.Clients[i];
                        if (bot != null && bc.Bot != null && bot.botnum == bc.Bot.botnum)
                        {
                            found = true;
                            Util.Debug.Print("USB/Serial Manager", "Re-Starting Serial Handler");
                            BOTClient.Clients.Remove(bc);
                            bc.Dispose();

                            BOTClient cl = new BOTClient(ConfigData.ConnectionTypes.SER.ToString(), new object[] { bot, parms });
                            BOTClient.Clients.Add(cl);
                            cl.SERStart(slot);
                            break;
                        }
                    }
                    if (!found)
                    {
                        Util.Debug.Print("USB/Serial Manager", "Starting Serial Handler");
                        BOTClient cl = new BOTClient(ConfigData.ConnectionTypes.SER.ToString(), new object[] { bot, parms });
                        BOTClient.Clients.Add(cl);
                        cl.SERStart(slot);
                    }
                }
                else
                {
                    parms.bot_online = false;
                    Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Bot_Online, parms.bot_online.ToString().ToLower());
                    Util.Debug.Print("USB/Serial Manager", "SER BOT failed to connect");
                }
            }
            catch (Exception exp)
            {
                // Any exception closes, disposes and clears the port, so the next pass's
                // SERInterface creates a new one.
                Util.Debug.Print("USB/Serial Manager", "SER BOT failed. " + exp.Message);
                if (bot.SERserialport != null)
                {
                    if (bot.SERserialport.IsOpen) bot.SERserialport.Close();
                    bot.SERserialport.Dispose();
                    bot.SERserialport = null;
                }
            }
            Thread.Sleep(5000);      // Check again every 5 seconds
        }
        #endregion
        // Clearing serialthread marks the handler for this slot as finished once the loop
        // conditions no longer hold.
        bot.serialthread = null;
    }
    #endregion

    #region newer code
    /// <summary>
    /// Same copy as SetPort(Configuration), including the switch-channel rule, but without SetPins,
    /// so it changes only _parms and sends nothing. The ScoreLink network path uses it before
    /// reading the device report.
    /// </summary>
    private static void UpdateParmsValuesFromConfiguration(Configuration configuration)
    {
        HardwareConfiguration hardwareConfiguration = configuration.HardwareConfiguration;

        _parms.speed = hardwareConfiguration.BaudRateType.GetValue().Value;
        _parms.INTERFACE = hardwareConfiguration.SourceType.GetValue();
        _parms.PIC_DECODE = hardwareConfiguration.PicDecodeType.GetValue();
        _parms.PIC_TEST = "0";
        _parms.POLARITY = hardwareConfiguration.PolarityType.GetValue();
        _parms.SOURCE_SEL = hardwareConfiguration.DeviceSourceSelectionType.GetValue();

        if (hardwareConfiguration.ModemId != null)
            _parms.modem_sysid = hardwareConfiguration.ModemId.Value;

        //if the user has switch preference enabled then set the bot chanel to switch preference
        if (hardwareConfiguration.ModemChannel != null && _parms.modem_switch_channel == ConfigData.SWITCH_RF_CHANEL_DEFAULT_VALUE)
        {
            _parms.modem_chan = Convert.ToByte(hardwareConfiguration.ModemChannel.Value);
            _parms.modem_group_chan = _parms.modem_chan;
        }

        _parms.frame_on_time = Convert.ToByte(hardwareConfiguration.HasReadTimeOut);
        _parms.frame_time = hardwareConfiguration.ReadTimeOut != null ? hardwareConfiguration.ReadTimeOut.Value : 0;

        _parms.NONSTANDARDSERIALCONFIG = hardwareConfiguration.NonStandardSerialConfiguration;
        _parms.requires_special_instructions = (int)hardwareConfiguration.SpecialInstructionsId;
        _parms.special_pattern = hardwareConfiguration.SpecialPattern != null ? hardwareConfiguration.SpecialPattern.Value : 0;
        _parms.offset = hardwareConfiguration.Offset != null ? hardwareConfiguration.Offset.Value : 0;
    }

    /// <summary>
    /// True only for Pic and WirelessReceiverNoConfiguration. Start uses it to send an extra GPIO15
    /// release after the Ethernet switch for these two types.
    /// </summary>
    private bool InterfaceTypeNeedsToExitCommandMode(InterfaceType type)
    {
        switch (type)
        {
            case InterfaceType.Pic:
            case InterfaceType.WirelessReceiverNoConfiguration:
                {
                    return true;
                }
            default:
                {
                    return false;
                }
        }
    }

    /// <summary>
    /// For ScoreLinkPlus only: reads the Digi radio's serial high and low parts with ATSH and ATSL,
    /// 100 ms apart, while the radio is in AT command mode. The serial is built from '0001' plus
    /// the first four characters of each reply, 12 characters in all. A reply shorter than four
    /// characters makes Substring throw, and this method doesn't catch it; other types leave the
    /// serial unchanged.
    /// </summary>
    private static void SetBotSerialNumberFromDigiIfNecessary(ConfigData.Bot bot, string scoreLinkType)
    {
        if (scoreLinkType == ConfigData.BotOptions.ScoreLinkPlus.ToString())
        {
            Thread.Sleep(100);
            var serialHigh = Util.Send_Command(bot.stream, "ATSH" + (char)13, 16, 250, true);
            var serialHighString = Encoding.ASCII.GetString(serialHigh);

            Thread.Sleep(100);
            var serialLow = Util.Send_Command(bot.stream, "ATSL" + (char)13, 16, 250, true);
            var serialLowString = Encoding.ASCII.GetString(serialLow);
            _parms.serial = "0001" + serialHighString.Substring(0, 4) + serialLowString.Substring(0, 4);
            Util.Debug.Print("Bot Configuration", "Digi Modem Serial number:" + _parms.serial);
        }
    }

    /// <summary>
    /// For ScoreLinkPlus on a USB address only: reads six bytes through Radio_Read_EEPROM_Address
    /// and formats them as 12 uppercase hex digits without dashes, so bytes 01 2A 3B 4C 5D 6E give
    /// '012A3B4C5D6E'. The stored serial is replaced only when that text is non-empty and not all
    /// zeros; the log prints whatever serial is then stored.
    /// </summary>
    private static void SetBotSerialNumberFromLairdIfNecessary(ConfigData.Bot bot, string scoreLinkType, string botAddress)
    {
        if (scoreLinkType == ConfigData.BotOptions.ScoreLinkPlus.ToString() && botAddress == "USB")
        {
            var serialInBytes = Util.Radio_Read_EEPROM_Address(bot.stream, 128, 6);
            string serial = BitConverter.ToString(serialInBytes).Replace("-", "");
            if (!serial.IsNullOrEmptyTrimmed() && serial != "000000000000")
                _parms.serial = serial;
            Util.Debug.Print("Bot Configuration", "Laird Modem Serial number:" + _parms.serial);
        }
    }

    /// <summary>
    /// Maps a model name to its minimum selector-chip version for serial decoding: 'ScoreLinkPlus'
    /// gives 1.1, 'ScoreLinkII' 1.14 and any other name 0. The names are matched as exact,
    /// case-sensitive text.
    /// </summary>
    private static double GetMinimumFirmwareVersion(string botModel)
    {
        switch (botModel)
        {
            case "ScoreLinkPlus":
                return SLPLUS_MINIMUM_PIC_VERSION_FOR_DOING_SERIAL_DECODING;

            case "ScoreLinkII":
                return SLII_MINIMUM_PIC_VERSION_FOR_DOING_SERIAL_DECODING;

            default:
                return 0;
        }
    }

    /// <summary>
    /// Points a networked bot's primary server at serverAddress on port 1402, with the cloud backup
    /// server on port 1402 as secondary. ScoreLinkII uses WebCall requests and returns true only
    /// when set, save and reboot all give valid replies. Other types use a ScoreLink JSON session
    /// and return false only when that session can't be opened.
    /// </summary>
    public static bool SetBotPrimaryServerAddressOverNetwork(ConfigData.Parms parameters, string serverAddress)
    {
        if (parameters.scorelink_typ == ConfigData.BotOptions.ScoreLinkII.ToString())
        {
            if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(parameters.scorelink_address, ScoreLinkII.SetPrimaryServer(serverAddress, 1402, Credentials.Cloud.BackupServer_Address, 1402))))
            {
                Util.Debug.Print("Bot's Primary Server set to " + serverAddress + ":1402");

                {
                    if (ScoreLinkII.IsValid(ScoreLinkII.WebCall(parameters.scorelink_address, JsonConvert.SerializeObject(new ScoreLinkII.SaveSettings()))))
                    {
                        if (ScoreLinkII.IsRebooting(ScoreLinkII.WebCall(parameters.scorelink_address, ScoreLinkII.Reboot())))
                        {
                            // _slot in this log call is whichever slot Start loaded last.
                            Util.Debug.Print(_slot, "Bot Rebooting");
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        else
        {
            // The Send results are not checked, so for these types true only means the session
            // opened and the requests were sent.
            if (ScoreLink.OpenJSON(parameters.scorelink_address, Credentials.ScoreLink.xPico_Password, !ConfigData.CancelToken.IsCancellationRequested, !ConfigData.CancelToken.IsCancellationRequested) >= 0)
            {
                ScoreLink.Send(ScoreLink.SetPrimaryServer(serverAddress, 1402, Credentials.Cloud.BackupServer_Address, 1402), 10);
                ScoreLink.Send(ScoreLink.Reboot(), 10);
                ScoreLink.CloseJSON();
            }
            else
                return false;
        }

        return true;
    }
    #endregion

    /// <summary>
    /// Network chip serial settings taken from the vendor configuration.
    /// </summary>
    public class EthSerial
    {
        /// <summary>
        /// IntMode is used only by the UDS1100 SetSerial overload; the other strings feed every
        /// network SetSerial call.
        /// </summary>
        public string IntMode { get; set; }
        public string Mode { get; set; }
        public string Delay { get; set; }
        public string StartChar { get; set; }
        public string StopChar { get; set; }

        /// <summary>
        /// Loads the vendor configuration synchronously through .Result and copies the network
        /// chip's serial settings as strings; Mode is taken for DeviceType.Scorelink1 and Delay is
        /// converted with ToString. Start creates a new instance each time it needs these values,
        /// so each use reloads the configuration.
        /// </summary>
        public EthSerial(int vendorConfigurationId)
        {
            Configuration configuration = ConfigurationBuilder
                .GetConfiguration(vendorConfigurationId)
                .Result;

            IntMode = configuration.EthSerialConfiguration.EthSerialIntModeType.GetValue();
            Mode = configuration.EthSerialConfiguration.EthSerialModeType.GetValue(DeviceType.Scorelink1);
            StartChar = configuration.EthSerialConfiguration.EthSerialStartCharType.GetValue();
            StopChar = configuration.EthSerialConfiguration.EthSerialStopCharType.GetValue();
            Delay = configuration.EthSerialConfiguration.EthSerialDelayType.GetValue().ToString();
        }
    }
}
