/*
 * Merges the Nisasport main and TV vendor-code tables into one dictionary, built once when this
 * static class is first used. Each entry is a factory, so a new protocol is created every time one
 * is invoked.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Nisasport.Main;
using Zalvimex.Core.Decoders.Nisasport.Tv;
using Zalvimex.Core.Decoders.OES.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

// ReSharper disable once CheckNamespace
namespace Zalvimex.Core.Decoders.Nisasport
{
    internal static class NisaSportMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>()
                .AddRange(NisaSportMainMapRegistrations.VendorCodes)
                .AddRange(NisaSportTvMapRegistrations.VendorCodes);
    }
}
