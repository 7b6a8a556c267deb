/*
 * Exposes the LGR vendor-sport table, a new dictionary filled via AddRange with the LGR protocol
 * factories from MainMapRegistrations.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.LGR.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.LGR
{
    static class LGRMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>>  VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>().AddRange(MainMapRegistrations.ProtocolMapRegistrations);

    }
}
