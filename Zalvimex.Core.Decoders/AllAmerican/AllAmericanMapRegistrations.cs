/*
 * Merges the vendor-code maps of the Main, Model3000 and Model9000 groups into one table that maps
 * each VendorSport to a function building a new IProtocol.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.AllAmerican.Main;
using Zalvimex.Core.Decoders.AllAmerican.Model3000;
using Zalvimex.Core.Decoders.AllAmerican.Model9000;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AllAmerican
{
    using ProtocolPair = Dictionary<VendorSport, Func<IProtocol>>;

    internal static class AllAmericanMapRegistrations
    {
        /// <summary>
        /// Each AddRange result feeds the next call, so entries accumulate in Main, Model3000,
        /// Model9000 order.
        /// </summary>
        internal static readonly ProtocolPair VendorCodes = Util
            .AddRange(new ProtocolPair(), MainMapRegistrations.VendorCodes)
            .AddRange(Model3000MapRegistrations.VendorCodes)
            .AddRange(Model9000MapRegistrations.VendorCodes);
    }
}
