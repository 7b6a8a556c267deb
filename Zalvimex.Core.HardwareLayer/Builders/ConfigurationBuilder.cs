/*
 * Exposes vendor, sport and event-type lookups backed by DataAccess and turns a stored vendor
 * configuration row into runtime settings. GetConfiguration loads the full row and its
 * special-instructions record. It takes the ethernet-serial and hardware settings from mappings
 * keyed by the row's ids, then copies the row's per-vendor values onto the hardware settings.
 * GetConfigurationPath reads the same row, gets the interface type through GetConfiguration, and
 * sorts the setup into one ConfigurationPath. The class keeps no state, and every read goes
 * through DataAccess.
 */
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Entities.DataAccessObjects;
using Zalvimex.Core.Entities.HardwareConfigurations;
using Zalvimex.Core.HardwareLayer.Configurations;
using Zalvimex.Core.HardwareLayer.Data;
using Zalvimex.Core.Entities.NetworkConfigurations;


namespace Zalvimex.Core.HardwareLayer.Builders;

public static class ConfigurationBuilder
{
    /// <summary>
    /// Each lookup here forwards unchanged to DataAccess. The first call to any of them runs
    /// DataAccess's static constructor, which creates the database file if it is missing.
    /// </summary>
    public static Task<List<GenericEntityDao>> GetVendors() => DataAccess.GetVendorsList();
    
    public static Task<List<GenericEntityDao>> GetEventTypesList() => DataAccess.GetEventTypesList();
   
    public static Task<List<GenericEntityDao>> GetVendorConfigurations(VendorProtocol vendor) =>DataAccess.GetVendorConfigurations(vendor);
    
    public static Task<VendorSportDao> GetVendorSport(VendorSport vendorSport)=>DataAccess.GetVendorSport(vendorSport);
    
    public static Task<List<VendorSportDao>> GetVendorSports(VendorProtocol vendor, EventType? eventType = null) => 
        DataAccess.GetVendorSports(vendor,  eventType);
    
    public static Task<GenericEntityDao> GetVendorConfiguration(int vendorConfigurationId)=>DataAccess.GetVendorConfiguration(vendorConfigurationId);
    
    public static Task<VendorConfigurationDao> GetFullVendorConfiguration(int vendorConfigurationId)=> DataAccess.GetFullVendorConfiguration(vendorConfigurationId); 
    
    public static Task<List<VendorConfigurationDao>> GetVendorConfigurationsWithNonStandardSerialConfiguration()=>DataAccess.GetVendorConfigurationsWithNonStandardSerialConfiguration(); 
    
    public static async Task<Configuration> GetConfiguration(int vendorConfigurationId)
    {
        var config = new Configuration();
        // Throws if no row has this id, because DataAccess uses First. The row's
        // SpecialInstructionsId then picks the instructions record, which must also exist.
        var vendorConfiguration = await DataAccess.GetFullVendorConfiguration(vendorConfigurationId);
        var specialInstructionsDao = await DataAccess.GetVendorSpecialInstructions(vendorConfiguration.SpecialInstructionsId);
        //ethernet settings
        config.EthSerialConfiguration = EthSerialConfigurationMappings.GetConfiguration(vendorConfiguration.EthSerialConfigurationId);
        // hardware settings
        var hardwareConfiguration = HardwareConfigurationMappings.GetConfiguration(vendorConfiguration.HardwareConfigurationId);
        // Per-vendor values from the row overwrite what the mapped hardware configuration held.
        // Empty strings leave the mapped ModemId and NonStandardSerialConfiguration in place, but
        // nullable numbers such as ReadTimeOut, ModemChannel, SpecialPattern and Offset are copied
        // even when null.
        hardwareConfiguration.HasReadTimeOut = vendorConfiguration.HasReadTimeOut;
        hardwareConfiguration.ReadTimeOut = vendorConfiguration.ReadTimeOut;
        if (!string.IsNullOrEmpty(vendorConfiguration.ModemId))
        {
            // The modem id is stored as hexadecimal text, so "1F" becomes 31. Text that is not
            // hex, or that is above FF, throws.
            hardwareConfiguration.ModemId = Convert.ToByte(vendorConfiguration.ModemId,16);
        }

        hardwareConfiguration.ModemChannel = vendorConfiguration.ModemChannel;
        if (!string.IsNullOrEmpty(vendorConfiguration.NonStandardSerialConfiguration))
        {
            hardwareConfiguration.NonStandardSerialConfiguration = vendorConfiguration.NonStandardSerialConfiguration;
        }

        hardwareConfiguration.SpecialInstructionsId = (SpecialInstructions)vendorConfiguration.SpecialInstructionsId;
        if (!string.IsNullOrEmpty(specialInstructionsDao.Header))
        {
            hardwareConfiguration.SpecialInstructionsHeader = specialInstructionsDao.Header;
        }
        if (!string.IsNullOrEmpty(specialInstructionsDao.Instructions))
        {
            // Instructions are separated by ';', so "a;b;" yields "a", "b" and a trailing empty
            // entry.
            hardwareConfiguration.SpecialInstructionsList = specialInstructionsDao.Instructions.Split(';').ToList();
        }
        if (!string.IsNullOrEmpty(specialInstructionsDao.SideNote))
        {
            hardwareConfiguration.SpecialInstructionsSideNote = specialInstructionsDao.SideNote;
        }
        hardwareConfiguration.SpecialPattern = vendorConfiguration.SpecialPattern;
        hardwareConfiguration.Offset = vendorConfiguration.Offset;
        config.HardwareConfiguration = hardwareConfiguration;
        return config;
    }
    
    /// <summary>
    /// Rules run in order and the first match wins: UDP, then wired, group and channel, group, and
    /// channel, falling back to wired (OnlyBot).
    /// </summary>
    public static async Task<ConfigurationPath> GetConfigurationPath(int selectedConnectionType)
    {
        var configuration = await GetFullVendorConfiguration(selectedConnectionType);
        // Builds the full configuration only to read the interface type that the hardware mapping
        // assigns to this row.
        var hardwareInterface = (GetConfiguration(selectedConnectionType).Result.HardwareConfiguration.InterfaceType);
        var isWireless = IsWirelessConnectionType((ConnectionType) configuration.ConnectionTypeId);

        if (configuration.ConnectionTypeId == (int)ConnectionType.UDP)
        {
            return ConfigurationPath.UDP;
        }

        // Wired applies when the connection is not wireless, when the interface needs no setup
        // (WirelessReceiverNoConfiguration), or when both the modem id and the channel are fixed.
        if (!isWireless ||
            IsWirelessWithOutConfiguration(hardwareInterface) ||
            IsWirelessWithFixedGroupAndChannel(configuration.ModemId, configuration.ModemChannel))
        {
            return ConfigurationPath.OnlyBot;;
        }

        // && binds tighter than ||, so any wireless Digi scans; Laird scans only
        // without a channel and with either no modem id or the ZalviMexSbData vendor.
        if (isWireless && hardwareInterface == InterfaceType.Digi || (isWireless && hardwareInterface == InterfaceType.Laird && 
            (configuration.ModemId.IsNullOrEmptyTrimmed() || configuration.VendorId == (int)VendorProtocol.ZalviMexSbData) && 
                                                                                           !configuration.ModemChannel.HasValue))
        {
            // Example: a wireless Laird row of vendor ZalviMexSbData, with a modem id set and no
            // channel, lands here rather than on the channel path below, because the vendor test
            // stands in for the empty-modem-id test.
            return ConfigurationPath.BotAndWirelessReceiverWithGroupAndChannel;
        }

        // The group-only path is reached for wireless Silabs with no modem id.
        if (isWireless && hardwareInterface == InterfaceType.Silabs && configuration.ModemId.IsNullOrEmptyTrimmed())
        {
            return ConfigurationPath.BotAndWirelessReceiverWithGroup;
        };

        // SilabsZigBee and WirelessReceiverNoConfiguration are checked here without the wireless test; the latter never gets this
        // far because the wired rule catches it first.
        if ((isWireless && hardwareInterface == InterfaceType.Laird && !configuration.ModemId.IsNullOrEmptyTrimmed() ||
             hardwareInterface == InterfaceType.SilabsZigBee || hardwareInterface == InterfaceType.WirelessReceiverNoConfiguration))
        {
            return ConfigurationPath.BotAndWirelessReceiverWithChannel;
        }

        // Reached by wireless interfaces that nothing above matched, such as Silabs with a modem
        // id and no channel.
        return ConfigurationPath.OnlyBot;
    }
    
    static bool IsWirelessConnectionType(ConnectionType conntype)
    {
        return conntype switch
        {
            ConnectionType.Wireless => true,
            ConnectionType.WirelessZigBee => true,
            _ => false
        };
    }

    static bool IsWirelessWithOutConfiguration(InterfaceType InterfaceType)
    {
        return InterfaceType switch
        {
            InterfaceType.WirelessReceiverNoConfiguration => true,
            _ => false
        };
    }

    /// <summary>
    /// Both parts must be present. A channel with an empty modem id, or a modem id with no channel,
    /// does not count as fixed.
    /// </summary>
    static bool IsWirelessWithFixedGroupAndChannel(string wirelessSysId, int? channel)
    {
        return !wirelessSysId.IsNullOrEmptyTrimmed() && channel is not null;
    }
}
