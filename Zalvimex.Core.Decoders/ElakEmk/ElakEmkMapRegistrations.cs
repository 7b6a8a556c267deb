/*
 * Maps the single ElakEmk basketball key to a factory that pairs a new framing Protocol with a new
 * BasketballDecoder, so each call gets its own decoder state.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.ElakEmk.Main;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.ElakEmk
{
    internal static class ElakEmkMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                {VendorSport.ElakEmk_Basketball, () => new Protocol(new BasketballDecoder())}
            };
    }
}
