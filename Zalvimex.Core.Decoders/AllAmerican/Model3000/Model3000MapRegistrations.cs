using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using static Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.AllAmerican.Model3000
{
    using ProtocolPair = Dictionary<VendorSport, Func<IProtocol>>;

    internal static class Model3000MapRegistrations
    {
        /// <summary>
        /// Registered under AllAmerican3000_Football, so it does not clash with the Model9000 Football
        /// key.
        /// </summary>
        internal static readonly ProtocolPair VendorCodes = new ProtocolPair
        {            
            {
                AllAmerican3000_Football,
                () => new Protocol(new FootballDecoder())
            },
            
        };
    }
}
