/*
 * Enumerates hardware configurations with contiguous values from 0 to 32. Most names follow an
 * interface, source, decode, baud rate and polarity pattern, which lines up with InterfaceType,
 * SourceType, PicDecodeType, BaudRateType and PolarityType. For example,
 * PIC_RS232_NODECODE_9600_NORMAL pairs Pic, Rs232, NoDecode, _9600 and Normal. UDP and the
 * wireless entries deviate from this pattern.
 */
namespace Zalvimex.Core.Entities.HardwareConfigurations
{
    public enum HardwareConfigurationType
    {
        /// <summary>
        /// Zero is the default of any int, so an unset integer cast to this enum reads as
        /// NO_HARDWARE_CONFIGURATION.
        /// </summary>
        NO_HARDWARE_CONFIGURATION = 0,
        PIC_CURRENTLOOP_NODECODE_19200_INVERTED = 1,
        PIC_CURRENTLOOP_NODECODE_2400_INVERTED = 2,
        PIC_CURRENTLOOP_DECODEDAK4000_57600_INVERTED = 3,
        PIC_NEVCO_DECODENEVCO_57600_NORMAL = 4,
        PIC_RS232_NODECODE_19200_NORMAL = 5,
        PIC_RS232_NODECODE_9600_NORMAL = 6,
        PIC_RS485_22_NODECODE_57600_NORMAL = 7,
        PIC_RS485_22_NODECODE_2400_NORMAL  = 8,
        PIC_RS485_22_NODECODE_9600_NORMAL = 9,
        PIC_RS485_22_NODECODE_9600_INVERTED = 10,
        PIC_RS485_22_NODECODE_19200_NORMAL = 11,
        PIC_RS485_22_NODECODE_62100_NORMAL = 12,
        PIC_RS485_22_NODECODE_115200_NORMAL = 13,
        PIC_RS485_22_NODECODE_115200_INVERTED = 14,
        PIC_RS485_22_DECODEMP70_57600_NORMAL = 15,
        PIC_RS485_422_DECODEMP69_57600_NORMAL = 16,
        PIC_RS485_422_DECODEMP69_57600_INVERTED = 17,
        LAIRD_RS232_NODECODE_9600_NORMAL = 18,
        LAIRD_RS232_NODECODE_57600_NORMAL = 19,
        DIGI_XBEE_NODECODE_57600_NORMAL = 20,
        LAIRD_XBEE_NODECODE_57600_NORMAL = 21,
        PIC_RS485_22_NODECODE_38400_NORMAL = 22,
        SILABS_NODECODE_115200_NORMAL = 23,
        PIC_RS232_NODECODE_115200_NORMAL = 24,
        SILABS_ZIGBEE_NODECODE_115200_NORMAL = 25,
        PIC_RS485_22_DECODESERIAL_57600_NORMAL = 26,
        PIC_RS232_NODECODE_4800_NORMAL = 27,
        WIRELESS_NOCONFIG_NODECODE_9600_NORMAL = 28,
        PIC_RS485_22_NODECODE_10000_NORMAL = 29,
        PIC_RS232_NODECODE_38400_NORMAL = 30,
        UDP = 31,
        DIGI_XBEE_VERSION_CHECK_NODECODE_57600_NORMAL =32
    }

}
