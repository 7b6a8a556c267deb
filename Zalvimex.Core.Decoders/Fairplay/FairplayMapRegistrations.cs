/*
 * Merges the vendor-sport factory maps of the Main, Mp80 and Proline Fairplay decoder sets, in
 * that order, into one lookup from VendorSport to a function that builds the IProtocol, filled
 * once by the static initializer.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Fairplay.Proline;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Decoders.Fairplay.Mp80;
using Zalvimex.Core.Decoders.Fairplay.Main;

namespace Zalvimex.Core.Decoders.Fairplay
{
    internal static class FairplayMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
            .AddRange(MainMapRegistrations.VendorCodes)
            .AddRange(Mp80MapRegistrations.VendorCodes)
            .AddRange(ProlineMapRegistrations.VendorCodes);
    }
}
