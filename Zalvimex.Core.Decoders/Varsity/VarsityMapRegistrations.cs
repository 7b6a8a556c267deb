/*
 * Merges the main and Gen2 Varsity registration tables, starting from an empty dictionary, into
 * one lookup from vendor sport to protocol factory.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Varsity
{
    internal static class VarsityMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            Util.AddRange(
            Util.AddRange(
            new Dictionary<VendorSport, Func<IProtocol>>(),
            Main.MapRegistrations.ProtocolMapRegistrations),
            Gen2.MapRegistrations.ProtocolMapRegistrations);
    }
}
