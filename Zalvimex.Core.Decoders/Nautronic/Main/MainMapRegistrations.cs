/*
 * Maps each Nautronic vendor-sport key to a factory that builds a new Protocol around a new
 * decoder instance, so each protocol created has its own decoder state.
 */
namespace Zalvimex.Core.Decoders.Nautronic.Main
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Entities;

    internal static class MainMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Nautronic_Hockey, () => new Protocol(new HockeyDecoder()) },
            { VendorSport.Nautronic_Basketball, () => new Protocol(new BasketballDecoder()) },
        };
    }
}
