/*
 * Holds the resolved hardware settings of one vendor configuration. These are enum choices for the
 * hardware itself plus per-vendor values: read timeout, modem id and channel, serial override,
 * special-instruction texts, pattern and offset. ConfigurationBuilder.GetConfiguration fills it
 * and sets the special-instruction strings and list only when the stored text is non-empty.
 */
using Zalvimex.Core.Entities.HardwareConfigurations;

namespace Zalvimex.Core.HardwareLayer.Configurations;

public class HardwareConfiguration
{
    public HardwareConfigurationType HardwareConfigurationType { get; set; }
    public InterfaceType InterfaceType { get; set; }
    public SourceType SourceType { get; set; }
    public PicDecodeType PicDecodeType { get; set; }
    public BaudRateType BaudRateType { get; set; }
    public PolarityType PolarityType { get; set; }
    
    /// <summary>
    /// Derived, not stored: only NoDecode selects the scoreboard; every other value
    /// selects the PIC.
    /// </summary>
    public DeviceSourceSelectionType DeviceSourceSelectionType => PicDecodeType ==  PicDecodeType.NoDecode ? DeviceSourceSelectionType.Scoreboard : DeviceSourceSelectionType.Pic;
    
    public bool HasReadTimeOut { get; set; }
    
    public int? ReadTimeOut { get; set; }
    
    /// <summary>
    /// Parsed from hexadecimal text, so it ranges from 0 to 255.
    /// </summary>
    public byte? ModemId { get; set; }
    
    public int? ModemChannel { get; set; }
    
    public string NonStandardSerialConfiguration { get; set; }
    
    public SpecialInstructions SpecialInstructionsId { get; set; }
    
    public string? SpecialInstructionsHeader { get; set; }
    
    public List<string>? SpecialInstructionsList { get; set; }
    
    public string? SpecialInstructionsSideNote { get; set; }
    
    public int? SpecialPattern { get; set; }
    
    public int? Offset { get; set; }
}
