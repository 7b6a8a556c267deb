/*
 * Maps the AtlasServisCZ basketball vendor code to a factory. Each call builds a new
 * AtlasServisCZProtocol wrapping a new BasketballDecoder, so no decoder state is shared between
 * protocol instances.
 */
using System.Collections.Generic;
using System;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AtlasServisCZ
{
    using Main;
    using Entities = Entities;

    internal static class AtlasServisCZMapRegistrations
    {
        internal static readonly Dictionary<Entities.VendorSport, Func<IProtocol>> VendorCodes 
            = new Dictionary<Entities.VendorSport, Func<IProtocol>>
            {
                { VendorSport.AtlasServisCZ_Basketball, ()=> new AtlasServisCZProtocol(new BasketballDecoder()) }
            };
    }
}
