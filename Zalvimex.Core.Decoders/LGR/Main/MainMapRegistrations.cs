/*
 * Maps VendorSport.LGR_Basketball to a factory returning a new LGRProtocol around a new LGR
 * BasketballDecoder, so each caller gets its own decoder state.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using static Zalvimex.Core.Decoders.Utilities.Util;

namespace Zalvimex.Core.Decoders.LGR.Main
{
    class MainMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            {
                VendorSport.LGR_Basketball,
                () => new LGRProtocol(new BasketballDecoder())
            }
        };
    }
}
