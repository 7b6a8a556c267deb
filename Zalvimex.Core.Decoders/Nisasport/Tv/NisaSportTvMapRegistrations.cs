/*
 * Maps the Nisasport TV basketball vendor code to a factory. The factory builds a new
 * NisasportTvProtocol around a new BasketballDecoder, so each protocol owns its own decoder state.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Nisasport.Tv
{
    internal static class NisaSportTvMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                {VendorSport.NisasportTv_Basketball, () => new NisasportTvProtocol(new BasketballDecoder())}
            };
    }
}
