/*
 * Maps the Prospecta basketball code to a factory that wraps a BasketballDecoder, built with the
 * argument 1, in a ProtocolV1 framer.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Alge.Ckn;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Prospecta
{
    internal static class ProspectaMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            // Prospecta
            { VendorSport.Prospecta_Basketball     ,() => new  ProtocolV1(new  BasketballDecoder(1))},
        };
    }
}
