/*
 * Links a vendor, by VendorId, to a described sport with an optional numeric vendor sport code.
 */
using System.Diagnostics.CodeAnalysis;

namespace Zalvimex.Core.Entities.DataAccessObjects
{
    [ExcludeFromCodeCoverage]
    public class VendorSportDao
    {
        public int Id { get; set; }
        public int VendorId { get; set; }
        public string Description { get; set; }
        public int? VendorSportCode { get; set; }
    }
}
