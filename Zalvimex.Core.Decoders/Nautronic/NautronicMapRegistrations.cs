/*
 * Combines the Main and Ng08 vendor-code tables into one lookup from VendorSport to a factory that
 * builds a new IProtocol on each call, merged once when the class is first used.
 */
namespace Zalvimex.Core.Decoders.Nautronic
{
    using System;
    using System.Collections.Generic;

    using Zalvimex.Core.Decoders.Nautronic.Main;
    using Zalvimex.Core.Decoders.Nautronic.Ng08;
    using Zalvimex.Core.Decoders.Utilities;
    using Zalvimex.Core.Entities;

    internal static class NautronicMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
            .AddRange(MainMapRegistrations.VendorCodes)
            .AddRange(Ng08MapRegistrations.VendorCodes);
    }
}
