/*
 * Registers the single Scoretec basketball code; each lookup builds a ScoretecProtocol around a
 * new Scoretec BasketballDecoder.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Scoretec.Main;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Scoretec
{
    internal static class ScoretecMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            //Scoretec
            { VendorSport.ScoreTec_Basketball, () => new ScoretecProtocol(new BasketballDecoder())},
        
        };
    }
}
