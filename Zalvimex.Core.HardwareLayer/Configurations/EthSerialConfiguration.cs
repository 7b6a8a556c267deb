/*
 * Holds the ethernet-serial settings of one vendor configuration as seven enum-typed properties,
 * with no logic of its own. ConfigurationBuilder.GetConfiguration obtains an instance from the
 * mapping for the row's ethernet-serial configuration id.
 */
using Zalvimex.Core.Entities.NetworkConfigurations;

namespace Zalvimex.Core.HardwareLayer.Configurations;

public class EthSerialConfiguration
{
    public EhtSerialConfigurationType EhtSerialConfigurationType { get; set; }
    
    public EthSerialModeType EthSerialModeType{ get; set; }
    
    public EthSerialDelayType EthSerialDelayType { get; set; }             
    
    public EthSerialIntModeType EthSerialIntModeType { get; set; }         
    
    public EthSerialStartCharType EthSerialStartCharType { get; set; }
    
    public EthSerialStopCharType EthSerialStopCharType { get; set; }
    
    public EthSerialLengthType EthSerialLengthType { get; set; }
}
