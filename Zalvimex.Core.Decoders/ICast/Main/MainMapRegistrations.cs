/*
 * Maps VendorSport.ICast_Basketball to a factory that builds a new ICastProtocol with its own
 * ICast BasketballDecoder on each call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.ICast.Main
{
    class MainMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            {
                VendorSport.ICast_Basketball,
                () => new ICastProtocol(new BasketballDecoder())
            }
        };
    }
}
