/*
 * Flat record of one vendor's configuration, linking by integer ids to a vendor, a connection
 * type, a hardware configuration, an EthSerial configuration and a special-instructions record,
 * plus modem and timing settings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zalvimex.Core.Entities.DataAccessObjects
{
    [ExcludeFromCodeCoverage]
    public class VendorConfigurationDao
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public int ConnectionTypeId { get; set; }
        public int HardwareConfigurationId { get; set; }
        public int EthSerialConfigurationId { get; set; }
        public bool HasReadTimeOut { get; set; }
        /// <summary>
        /// Nullable, like ModemChannel, SpecialPattern and Offset, so a record can leave it unset.
        /// </summary>
        public int? ReadTimeOut { get; set; }
        public string ModemId { get; set; }
        public int? ModemChannel { get; set; }
        public string NonStandardSerialConfiguration { get; set; }
        public int SpecialInstructionsId {get; set; }
        public int? SpecialPattern { get; set; }
        public int? Offset { get; set; }
    }
}
