/*
 * Builds the BlueVane table from vendor code to protocol factory by passing the registrations
 * exposed by Main.MainMapRegistrations to AddRange on a new empty dictionary.
 */
using Zalvimex.Core.Entities;
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using VendorCode = Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.BlueVane
{
    internal static class BlueVaneMapRegistrations
    {
        // Key  = VendorId
        // Value = protocol factory
        internal static readonly Dictionary<VendorCode, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorCode, Func<IProtocol>>().AddRange(
            Main.MainMapRegistrations.ProtocolMapRegistrations
            );
    }
}
