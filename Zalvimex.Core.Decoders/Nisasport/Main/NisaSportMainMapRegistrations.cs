/*
 * Maps the Nisasport basketball vendor code to a factory. Each invocation builds a fresh
 * NisaSportProtocol around its own BasketBallDecoder, so protocols share no decoder state.
 */
namespace Zalvimex.Core.Decoders.Nisasport.Main
{
    using System;
    using System.Collections.Generic;
    using Entities;
    using Utilities;

    internal static class NisaSportMainMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {
                VendorSport.Nisasport_Basketball,
                () =>
                {
                    return new NisaSportProtocol(new BasketBallDecoder());
                }
            }
        };
    }
}
