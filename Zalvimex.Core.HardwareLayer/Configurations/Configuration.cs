/*
 * Pairs the hardware and ethernet-serial settings that ConfigurationBuilder.GetConfiguration
 * returns.
 */
namespace Zalvimex.Core.HardwareLayer.Configurations;

public class Configuration
{
    public HardwareConfiguration HardwareConfiguration { get; set; }
    public EthSerialConfiguration EthSerialConfiguration { get; set; }
}
