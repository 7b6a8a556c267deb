/*
 * Builds the Skorled code-to-factory lookup by starting from an empty dictionary and adding the
 * entries from MainMapRegistrations.ProtocolMapRegistrations.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Skorled.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Skorled
{
    internal static class SkoreledMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
            .AddRange(MainMapRegistrations.ProtocolMapRegistrations);
    }
}
