/*
 * Maps VendorSport.MacFinish_Basketball to a factory that builds a new MacFinishProtocol with a
 * new MacFinish BasketballDecoder on each call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.MacFinish.Main;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.MacFinish
{
    static class MacFinishMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {
                VendorSport.MacFinish_Basketball,
                () => new MacFinishProtocol(new BasketballDecoder())
            }
        };
    }
}
