/*
 * Maps the Colosseo basketball vendor code to a factory that builds a new ColosseoProtocol around
 * a new BasketballDecoder each time it is invoked.
 */
using Zalvimex.Core.Decoders.Colosseo.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;

namespace Zalvimex.Core.Decoders.Colosseo
{
    internal static class ColosseoMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Colosseo_basketball,
            () => {return new ColosseoProtocol(new BasketballDecoder()); }},

        };
    }
}
