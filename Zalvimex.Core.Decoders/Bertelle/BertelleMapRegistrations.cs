/*
 * Registers the Bertelle basketball vendor code with a factory that builds a new BertelleProtocol
 * and BasketballDecoder per call, so checksum counters and decoded state stay per instance.
 */
using Zalvimex.Core.Decoders.Bertelle.Main;
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using Entities = Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Bertelle
{
    internal static class BertelleMapRegistrations
    {
        internal static readonly Dictionary<Entities.VendorSport, Func<IProtocol>> VendorCodes 
            = new Dictionary<Entities.VendorSport, Func<IProtocol>>
            {
                { Entities.VendorSport.Bertelle_Basketball, ()=> new BertelleProtocol(new BasketballDecoder()) }
            };
    }
}
