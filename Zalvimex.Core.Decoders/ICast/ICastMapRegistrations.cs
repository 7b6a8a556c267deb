/*
 * Exposes the ICast vendor-sport table: a new dictionary filled via AddRange with the ICast
 * protocol factories from MainMapRegistrations.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.ICast.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.ICast
{
    static class ICastMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>().AddRange(MainMapRegistrations.ProtocolMapRegistrations);
    }
}
