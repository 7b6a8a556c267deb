/*
 * Maps the two Harris Time vendor sports, basketball and hockey, to factories. Each call creates a
 * fresh HarrisTimeProtocol around a new matching decoder, so protocols share no decoder state.
 */
using Zalvimex.Core.Decoders.HarrisTime.Main;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;

namespace Zalvimex.Core.Decoders.HarrisTime
{
    public class HarrisTimeMapRegistations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            { VendorSport.HarrisTime_Basketball, () => new HarrisTimeProtocol(new BasketballDecoder()) },
            { VendorSport.HarrisTime_Hockey, () => new HarrisTimeProtocol(new HockeyDecoder()) },
        };
    }
}
