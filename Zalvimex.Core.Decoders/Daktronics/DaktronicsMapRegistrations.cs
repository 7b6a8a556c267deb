/*
 * Builds one lookup from vendor-sport key to protocol factory for every Daktronics family by
 * merging the registration tables of four sub-namespaces into a single dictionary.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Daktronics.AllSportCG;
using Zalvimex.Core.Decoders.Daktronics.Main;
using Zalvimex.Core.Decoders.Daktronics.Model4000;
using Zalvimex.Core.Decoders.Daktronics.Public;
using Zalvimex.Core.Entities;
using static Zalvimex.Core.Decoders.Utilities.Util;

namespace Zalvimex.Core.Decoders.Daktronics
{
    internal static class DaktronicsMapRegistrations
    {
        /// <summary>
        /// Built once by the static initializer; the four tables are merged in the order of the
        /// chained AddRange calls.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>()
                .AddRange(AllSportCGMapRegistrations.ProtocolMapRegistrations)
                .AddRange(MainMapRegistrations.ProtocolMapRegistrations)
                .AddRange(Model4000MapRegistrations.ProtocolMapRegistrations)
                .AddRange(PublicMapRegistrations.ProtocolMapRegistrations);
    }
}
