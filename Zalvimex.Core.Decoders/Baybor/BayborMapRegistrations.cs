/*
 * Registers the Baybor basketball vendor code with a factory that creates a new BayborProtocol
 * around a new BasketballDecoder on each call, so each protocol instance owns its decoder.
 */
using Zalvimex.Core.Decoders.Baybor.Main;
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using Entities = Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Baybor
{
    internal static class BayborMapRegistrations
    {
        internal static readonly Dictionary<Entities.VendorSport, Func<IProtocol>> VendorCodes 
            = new Dictionary<Entities.VendorSport, Func<IProtocol>>
            {
                { Entities.VendorSport.Baybor_Basketball, ()=> new BayborProtocol(new BasketballDecoder()) }
            };
    }
}
