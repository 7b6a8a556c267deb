/*
 * Maps each main-format Varsity sport to a factory that builds a new Protocol around a new
 * decoder, so every protocol gets its own decoder and sport state.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Varsity.Main
{
    static class MapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                { VendorSport.Varsity_Basketball,          () => new Protocol(new BasketballDecoder()) },
                { VendorSport.Varsity_Baseball,            () => new Protocol(new BaseballDecoder()) },
            };
    }
}
