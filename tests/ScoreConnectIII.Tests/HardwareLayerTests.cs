/*
 * Queries ConfigurationBuilder against the SQLite configuration database. The tests check that
 * vendor and event lists match their enums, that filters and column reads return the stored rows,
 * and that the configuration path follows connection and interface. The last test deletes the
 * database file and checks that it is rebuilt.
 */
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Entities.HardwareConfigurations;
using Zalvimex.Core.Entities.NetworkConfigurations;
using Zalvimex.Core.HardwareLayer.Builders;
using Zalvimex.Core.HardwareLayer.Data;
using Xunit;

// Tests share the configuration database, settings files and ports: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScoreConnectIII.Tests
{
    public class HardwareLayerTests
    {
        [Fact]
        public async Task VendorsListEveryVendorProtocol()
        {
            var vendors = await ConfigurationBuilder.GetVendors();
            // Equal counts mean one row for each VendorProtocol member; Stramatel's description
            // matches its enum name.
            Assert.Equal(Enum.GetValues<VendorProtocol>().Length, vendors.Count);
            Assert.Contains(vendors, v => v.Id == (int)VendorProtocol.Stramatel && v.Description == "Stramatel");
        }

        [Fact]
        public async Task EventTypesListEveryEventType()
        {
            var events = await ConfigurationBuilder.GetEventTypesList();
            // Same check for EventType: one row per member, with the description equal to the
            // member name.
            Assert.Equal(Enum.GetValues<EventType>().Length, events.Count);
            Assert.Contains(events, e => e.Id == (int)EventType.WaterPolo && e.Description == "WaterPolo");
        }

        [Fact]
        public async Task VendorConfigurationsNameTheirConnectionType()
        {
            var configurations = await ConfigurationBuilder.GetVendorConfigurations(VendorProtocol.DaktronicsV3);
            // DaktronicsV3 has exactly two configurations, ids 0 and 1, in that order.
            Assert.Equal(new[] { (0, "Rs232"), (1, "Inverted") }, configurations.Select(c => (c.Id, c.Description)));
            Assert.Equal("Rs232", (await ConfigurationBuilder.GetVendorConfiguration(0)).Description);
        }

        [Fact]
        public async Task VendorSportsAreFilteredByVendorAndEventType()
        {
            var all = await ConfigurationBuilder.GetVendorSports(VendorProtocol.Nevco_PIC55AA);
            var hockey = await ConfigurationBuilder.GetVendorSports(VendorProtocol.Nevco_PIC55AA, EventType.Hockey);
            // Without an event type, all 23 Nevco_PIC55AA sports come back; with Hockey, only two
            // remain.
            Assert.Equal(23, all.Count);
            Assert.Equal(new[] { "PIC55AA_Nevco_Hockey", "PIC55AA_Nevco_HockeyMPC7" }, hockey.Select(s => s.Description));

            var sport = await ConfigurationBuilder.GetVendorSport(VendorSport.PIC55AA_Nevco_Football_Code827);
            Assert.Equal((int)VendorProtocol.Nevco_PIC55AA, sport.VendorId);
            Assert.Equal(827, sport.VendorSportCode);
            // Sports with no vendor code read as null rather than 0.
            Assert.Null((await ConfigurationBuilder.GetVendorSport(VendorSport.PIC55AA_Nevco_Hockey)).VendorSportCode);
        }

        [Fact]
        public async Task FullVendorConfigurationReadsEveryColumn()
        {
            var wireless = await ConfigurationBuilder.GetFullVendorConfiguration(4);
            Assert.Equal((int)ConnectionType.Wireless, wireless.ConnectionTypeId);
            Assert.Equal((int)HardwareConfigurationType.LAIRD_RS232_NODECODE_9600_NORMAL, wireless.HardwareConfigurationId);
            Assert.Equal("1A", wireless.ModemId);
            Assert.Equal(3, wireless.ModemChannel);
            Assert.Equal((int)SpecialInstructions.RFRadioInstructions, wireless.SpecialInstructionsId);
        }

        [Fact]
        public async Task ConfigurationsWithNonStandardSerialSettingsAreListed()
        {
            var configurations = await ConfigurationBuilder.GetVendorConfigurationsWithNonStandardSerialConfiguration();
            // Exactly one configuration has non-standard serial settings, and it belongs to
            // Funtronix.
            var funtronix = Assert.Single(configurations);
            Assert.Equal((int)VendorProtocol.Funtronix, funtronix.VendorId);
            var hardware = (await ConfigurationBuilder.GetConfiguration(funtronix.Id)).HardwareConfiguration;
            Assert.Equal("7E1", hardware.NonStandardSerialConfiguration);
            Assert.Equal("S", hardware.PicDecodeType.GetValue());
        }

        [Fact]
        public async Task ConfigurationZeroGivesTheDefaultSlotsSerialSettings()
        {
            var configuration = await ConfigurationBuilder.GetConfiguration(0);
            var hardware = configuration.HardwareConfiguration;
            // Configuration 0 gives 19200 baud, and each setting type's GetValue returns the
            // stored value in its own type, int or string.
            Assert.Equal(19200, hardware.BaudRateType.GetValue());
            Assert.Equal("2", hardware.SourceType.GetValue());
            Assert.Equal("0", hardware.PicDecodeType.GetValue());
            Assert.Equal("S", hardware.DeviceSourceSelectionType.GetValue());
            Assert.Equal("N", hardware.PolarityType.GetValue());
            Assert.Equal(1, hardware.InterfaceType.GetValue());
            // Configuration 0 also carries Ethernet-serial settings, not just hardware ones.
            Assert.Equal("16/17", configuration.EthSerialConfiguration.EthSerialModeType.GetValue());
            Assert.Equal("16h", configuration.EthSerialConfiguration.EthSerialStartCharType.GetValue());
        }

        [Fact]
        public async Task WirelessConfigurationCarriesModemAndInstructions()
        {
            var hardware = (await ConfigurationBuilder.GetConfiguration(4)).HardwareConfiguration;
            Assert.Equal((byte)0x1A, hardware.ModemId);
            Assert.Equal(InterfaceType.Laird, hardware.InterfaceType);
            // Configuration 4 carries three special instructions under one header.
            Assert.Equal(3, hardware.SpecialInstructionsList.Count);
            Assert.Equal("Wireless receiver setup", hardware.SpecialInstructionsHeader);
        }

        [Theory]
        [InlineData(0, ConfigurationPath.OnlyBot)]                                     // wired
        [InlineData(10, ConfigurationPath.OnlyBot)]                                    // receiver that needs no setup
        [InlineData(4, ConfigurationPath.OnlyBot)]                                     // group and channel fixed
        [InlineData(3, ConfigurationPath.BotAndWirelessReceiverWithGroupAndChannel)]   // Laird, nothing fixed
        [InlineData(7, ConfigurationPath.BotAndWirelessReceiverWithGroupAndChannel)]   // Digi
        [InlineData(6, ConfigurationPath.BotAndWirelessReceiverWithGroup)]             // Silabs without modem id
        [InlineData(5, ConfigurationPath.BotAndWirelessReceiverWithChannel)]           // SilabsZigBee
        [InlineData(11, ConfigurationPath.UDP)]
        public async Task ConfigurationPathFollowsConnectionAndInterface(int id, ConfigurationPath expected)
        {
            // Each InlineData row pairs a configuration id with the path expected for its
            // connection and interface.
            Assert.Equal(expected, await ConfigurationBuilder.GetConfigurationPath(id));
        }

        [Fact]
        public async Task UnknownConfigurationIdThrows()
        {
            // The two lookups differ: GetConfiguration throws on an unknown id, while
            // GetVendorConfiguration returns null.
            await Assert.ThrowsAsync<InvalidOperationException>(() => ConfigurationBuilder.GetConfiguration(9999));
            Assert.Null(await ConfigurationBuilder.GetVendorConfiguration(9999));
        }

        [Fact]
        public async Task MissingDatabaseIsBuiltFromTheScript()
        {
            var path = Path.Combine(AppContext.BaseDirectory, "ZalvimexCoreConfiguration.db");
            // Clearing the pools first means no pooled connection keeps using the old file after
            // it is deleted.
            Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
            File.Delete(path);

            // With the file gone, InitializeDatabase is expected to recreate it, and the vendor
            // query then shows it filled.
            DataAccess.InitializeDatabase();

            Assert.True(File.Exists(path));
            Assert.NotEmpty(await ConfigurationBuilder.GetVendors());
        }
    }
}
