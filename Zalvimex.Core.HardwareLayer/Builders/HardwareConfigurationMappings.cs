using Zalvimex.Core.Entities.HardwareConfigurations;
using Zalvimex.Core.HardwareLayer.Configurations;

namespace Zalvimex.Core.HardwareLayer.Builders;
/// <summary>
/// Maps stored hardware setup codes to connection settings. Every builder below fills the same five
/// fields: the physical interface, the signal source, the decoding done on the box, the baud rate
/// and the line polarity. The single exception is the None entry, which sets only its type.
/// Builders are kept as separate methods so each setup can carry its own summary, and the table
/// below is the only place that connects them to codes.
/// </summary>
internal static class HardwareConfigurationMappings
    {
        /// <summary>
        /// The table from each configuration type to the method that builds its settings. It is
        /// static and readonly, filled once when the class is first used, and never changed
        /// afterwards. Concurrent lookups from several threads only read it. Each value is a method
        /// group converted to a Func, so every entry must take a HardwareConfigurationType and
        /// return a HardwareConfiguration. Adding a new type needs both a builder method and an
        /// entry here; without the entry, GetConfiguration throws for that code even though the
        /// enum member exists. A key listed twice makes the collection initializer throw while the
        /// static field is set up. That surfaces as a TypeInitializationException on first use and
        /// makes every lookup in this class fail, not just the duplicated one. The order of entries
        /// has no effect on lookups.
        /// </summary>
        private static readonly Dictionary<HardwareConfigurationType, Func<HardwareConfigurationType, HardwareConfiguration>> _mappings =
            new()
            {
                { HardwareConfigurationType.NO_HARDWARE_CONFIGURATION,                                   GetEmptyConfiguration },
                { HardwareConfigurationType.PIC_CURRENTLOOP_NODECODE_19200_INVERTED,PIC_CURRENTLOOP_NODECODE_19200_INVERTED },
                { HardwareConfigurationType.PIC_CURRENTLOOP_NODECODE_2400_INVERTED, PIC_CURRENTLOOP_NODECODE_2400_INVERTED },
                { HardwareConfigurationType.PIC_CURRENTLOOP_DECODEDAK4000_57600_INVERTED, PIC_CURRENTLOOP_DECODEDAK4000_57600_INVERTED },
                { HardwareConfigurationType.PIC_NEVCO_DECODENEVCO_57600_NORMAL,     PIC_NEVCO_DECODENEVCO_57600_NORMAL },
                { HardwareConfigurationType.PIC_RS232_NODECODE_19200_NORMAL,        PIC_RS232_NODECODE_19200_NORMAL },
                { HardwareConfigurationType.PIC_RS232_NODECODE_9600_NORMAL,         PIC_RS232_NODECODE_9600_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_57600_NORMAL,     PIC_RS485_22_NODECODE_57600_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_2400_NORMAL,      PIC_RS485_22_NODECODE_2400_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_9600_NORMAL,      PIC_RS485_22_NODECODE_9600_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_9600_INVERTED,      PIC_RS485_22_NODECODE_9600_INVERTED },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_19200_NORMAL,     PIC_RS485_22_NODECODE_19200_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_38400_NORMAL,     PIC_RS485_22_NODECODE_38400_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_62100_NORMAL,     PIC_RS485_22_NODECODE_62100_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_115200_NORMAL,    PIC_RS485_22_NODECODE_115200_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_115200_INVERTED,  PIC_RS485_22_NODECODE_115200_INVERTED },
                { HardwareConfigurationType.PIC_RS485_22_DECODEMP70_57600_NORMAL,   PIC_RS485_22_DECODEMP70_57600_NORMAL },
                { HardwareConfigurationType.PIC_RS485_422_DECODEMP69_57600_NORMAL,  PIC_RS485_422_DECODEMP69_57600_NORMAL },
                { HardwareConfigurationType.PIC_RS485_422_DECODEMP69_57600_INVERTED,  PIC_RS485_422_DECODEMP69_57600_INVERTED },
                { HardwareConfigurationType.LAIRD_RS232_NODECODE_9600_NORMAL,       LAIRD_RS232_NODECODE_9600_NORMAL },
                { HardwareConfigurationType.LAIRD_RS232_NODECODE_57600_NORMAL,      LAIRD_RS232_NODECODE_57600_NORMAL },
                { HardwareConfigurationType.DIGI_XBEE_NODECODE_57600_NORMAL,        DIGI_XBEE_NODECODE_57600_NORMAL },
                { HardwareConfigurationType.LAIRD_XBEE_NODECODE_57600_NORMAL,       LAIRD_XBEE_NODECODE_57600_NORMAL },
                { HardwareConfigurationType.SILABS_NODECODE_115200_NORMAL,          SILABS_NODECODE_115200_NORMAL },
                { HardwareConfigurationType.PIC_RS232_NODECODE_115200_NORMAL,       PIC_RS232_NODECODE_115200_NORMAL },
                { HardwareConfigurationType.SILABS_ZIGBEE_NODECODE_115200_NORMAL,   SILABS_ZIGBEE_NODECODE_115200_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_DECODESERIAL_57600_NORMAL,   PIC_RS485_22_DECODESERIAL_57600_NORMAL },
                { HardwareConfigurationType.PIC_RS232_NODECODE_4800_NORMAL,   PIC_RS232_NODECODE_4800_NORMAL },
                { HardwareConfigurationType.WIRELESS_NOCONFIG_NODECODE_9600_NORMAL,   WIRELESS_NOCONFIG_NODECODE_9600_NORMAL },
                { HardwareConfigurationType.PIC_RS485_22_NODECODE_10000_NORMAL,   PIC_RS485_22_NODECODE_10000_NORMAL },
                { HardwareConfigurationType.PIC_RS232_NODECODE_38400_NORMAL,   PIC_RS232_NODECODE_38400_NORMAL },
                { HardwareConfigurationType.UDP,   UDP },
                { HardwareConfigurationType.DIGI_XBEE_VERSION_CHECK_NODECODE_57600_NORMAL,   DIGI_XBEE_VERSION_CHECK_NODECODE_57600_NORMAL }
            };

        /// <summary>
        /// Resolves a stored integer code to a new configuration object. The integer is treated as
        /// a HardwareConfigurationType value with no range check of its own. Known codes return a
        /// fully populated configuration. The None code returns a configuration with only its type
        /// set, leaving the other fields at their defaults. Any other code throws
        /// KeyNotFoundException, so callers never get null from this method. For example, the code
        /// for PIC_RS232_NODECODE_9600_NORMAL yields Pic, Rs232, NoDecode, _9600 and
        /// Normal polarity.
        /// </summary>
        internal static HardwareConfiguration GetConfiguration(int hardwareConfigurationId)
        {
            // A cast from int to an enum in C# never fails and never checks the value. Any
            // integer, including negative numbers and numbers with no named member, becomes a
            // HardwareConfigurationType here. Whether the stored code is known is therefore
            // decided only by the dictionary lookup below, not by this conversion. Do not add
            // Enum.IsDefined or similar here expecting it to change the outcome for mapped codes.
            // A defined member with no entry in the table still fails at the lookup, and an
            // undefined number with no entry fails the same way.
            var hwConfigType = (HardwareConfigurationType)hardwareConfigurationId;
            // The factory receives the converted enum value rather than a fixed constant, so the
            // HardwareConfigurationType on the result is always the exact key that was looked up.
            // Each call runs the factory again and returns a newly constructed
            // HardwareConfiguration. A caller that changes properties on the returned object does
            // not affect later lookups for the same code, and two callers asking for the same code
            // never share one instance.
            if (_mappings.TryGetValue(hwConfigType, out Func<HardwareConfigurationType, HardwareConfiguration>? value))
                return value(hwConfigType);
            // Reached for any code without a table entry, whether or not the enum declares a
            // member for it. The message carries the raw integer that came in, not the enum name,
            // because an unmapped number may have no name to print. Callers that read codes from
            // storage should expect this exception for unknown rows rather than a null or a
            // default configuration. None is a mapped key, so the value that None converts from
            // does not land here.
            throw new KeyNotFoundException($"Could not find HardwareConfiguration for key {hardwareConfigurationId}");
        }

        ///There are circumstances where a label may want no specific protocols.
        ///This configuration serves no practical purpose.
        private static HardwareConfiguration GetEmptyConfiguration(HardwareConfigurationType type ) => new() { HardwareConfigurationType = type };


        /// <summary>
        /// Original HardwareConfigurationId 1 from the hardware configurations table in the database
        /// Used for modern boxes with current loop inverted
        /// </summary>
        private static HardwareConfiguration PIC_CURRENTLOOP_NODECODE_19200_INVERTED(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.CurrentLoop,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._19200,
            PolarityType = PolarityType.Inverted
        };

        /// <summary>
        /// Original HardwareConfigurationId 3 from the hardware configurations table in the database
        /// Used for modern boxes (D4 pro) with current loop inverted
        /// </summary>
        private static HardwareConfiguration PIC_CURRENTLOOP_DECODEDAK4000_57600_INVERTED(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.CurrentLoop,
            PicDecodeType = PicDecodeType.DecodeDaktronics4000,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Inverted
        };

        /// <summary>
        /// Original HardwareConfigurationId 2 from the hardware configurations table in the database
        /// Used for legacy boxes with current loop inverted
        /// </summary>
        private static HardwareConfiguration PIC_CURRENTLOOP_NODECODE_2400_INVERTED(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.CurrentLoop,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._2400,
            PolarityType = PolarityType.Inverted
        };

        /// <summary>
        /// Original HardwareConfigurationId 4 from the hardware configurations table in the database
        /// Used for modern boxes with Nevco protocol
        /// </summary>
        private static HardwareConfiguration PIC_NEVCO_DECODENEVCO_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Nevco,
            PicDecodeType = PicDecodeType.DecodeNevco,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 5 from the hardware configurations table in the database
        /// Used for RS-232 boxes with no decoding
        /// </summary>
        private static HardwareConfiguration PIC_RS232_NODECODE_19200_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._19200,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 6 from the hardware configurations table in the database
        /// Used for RS-232 boxes with no decoding
        /// </summary>
        private static HardwareConfiguration PIC_RS232_NODECODE_9600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._9600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 7 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 57600 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 8 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 2400 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_2400_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._2400,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 9 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 9600 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_9600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._9600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 10 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 9600 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_9600_INVERTED(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._9600,
            PolarityType = PolarityType.Inverted
        };

        /// <summary>
        /// Original HardwareConfigurationId 11 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 19200 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_19200_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._19200,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 22 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 38400 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_38400_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._38400,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 12 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 62500 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_62100_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._62100,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 13 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 115200 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_115200_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._115200,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 14 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 115200 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_115200_INVERTED(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._115200,
            PolarityType = PolarityType.Inverted
        };

        /// <summary>
        /// Original HardwareConfigurationId 15 from the hardware configurations table in the database
        /// RS-485 interface with decoding by PIC MP70 protocol and a 57600 baudrate 
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_DECODEMP70_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.DecodeMp70,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 16 from the hardware configurations table in the database
        /// RS485-422 interface with MP69 decoding by PIC and a 57600 baudrate.
        /// </summary>
        private static HardwareConfiguration PIC_RS485_422_DECODEMP69_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.DecodeMp69,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 17 from the hardware configurations table in the database
        /// RS485-422 interface with MP69 decoding by PIC and a 57600 baudrate.
        /// </summary>
        private static HardwareConfiguration PIC_RS485_422_DECODEMP69_57600_INVERTED(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.DecodeMp69,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Inverted
        };

        /// <summary>
        /// Original HardwareConfigurationId 18 from the hardware configurations table in the database
        /// Used for LAIRD modules as HOST with SLAVES for no decoding
        /// </summary>
        private static HardwareConfiguration LAIRD_RS232_NODECODE_9600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Laird,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._9600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 19 from the hardware configurations table in the database
        /// Used for LAIRD module as HOST with no decoding
        /// </summary>
        private static HardwareConfiguration LAIRD_RS232_NODECODE_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Laird,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 20 from the hardware configurations table in the database
        /// Used for DIGI XBee with no decoding
        /// </summary>
        private static HardwareConfiguration DIGI_XBEE_NODECODE_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Digi,
            SourceType = SourceType.Xbee,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 21 from the hardware configurations table in the database
        /// Used for LAIRD XBee with no decoding
        /// </summary>
        private static HardwareConfiguration LAIRD_XBEE_NODECODE_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Laird,
            SourceType = SourceType.Xbee,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 23 from the hardware configurations table in the database
        /// Used for KernelPro 2.0 with no decoding
        /// </summary>
        private static HardwareConfiguration SILABS_NODECODE_115200_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Silabs,
            SourceType = SourceType.Xbee,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._115200,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 24 from the hardware configurations table in the database
        /// RS-232 interface with No decoding and a 115200 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS232_NODECODE_115200_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._115200,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 25 from the hardware configurations table in the database
        /// Used for KernelPro 2.0 with no decoding
        /// </summary>
        private static HardwareConfiguration SILABS_ZIGBEE_NODECODE_115200_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.SilabsZigBee,
            SourceType = SourceType.Xbee,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._115200,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 26 from the hardware configurations table in the database
        /// RS-485 interface with serial decoding and a 57600 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_DECODESERIAL_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.DecodeSerialNonStandard,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 27 from the hardware configurations table in the database
        /// RS-232 interface with No decoding and a 4800 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS232_NODECODE_4800_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._4800,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 28 from the hardware configurations table in the database
        /// Used for Wireless application with no decoding
        /// </summary>
        private static HardwareConfiguration WIRELESS_NOCONFIG_NODECODE_9600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.WirelessReceiverNoConfiguration,
            SourceType = SourceType.Xbee,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._9600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        ///Original HardwareConfigurationId 29 from the hardware configurations table in the database
        /// RS-485 interface with no decoding by PIC and a 10000 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS485_22_NODECODE_10000_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs485,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._10000,
            PolarityType = PolarityType.Normal
        };


        /// <summary>
        /// Original HardwareConfigurationId 30 from the hardware configurations table in the database
        /// RS-232 interface with No decoding and a 38400 baudrate
        /// </summary>
        private static HardwareConfiguration PIC_RS232_NODECODE_38400_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.Pic,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._38400,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Configuration for KernelPro UDP mode
        /// </summary>
        private static HardwareConfiguration UDP(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.UDP,
            SourceType = SourceType.Rs232,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._9600,
            PolarityType = PolarityType.Normal
        };

        /// <summary>
        /// Original HardwareConfigurationId 32 from the hardware configurations table in the database
        /// DIGI Xbee with version check no decoding and a 57600 baudrate
        /// </summary>
        private static HardwareConfiguration DIGI_XBEE_VERSION_CHECK_NODECODE_57600_NORMAL(HardwareConfigurationType type) => new()
        {
            HardwareConfigurationType = type,
            InterfaceType = InterfaceType.DigiCheckVersion,
            SourceType = SourceType.Xbee,
            PicDecodeType = PicDecodeType.NoDecode,
            BaudRateType = BaudRateType._57600,
            PolarityType = PolarityType.Normal
        };
}
