/*
 * Maps the two Ng08 VendorSport codes to factories, each building a new Protocol around a new
 * decoder, so no decoder state is shared between protocols.
 */
namespace Zalvimex.Core.Decoders.Nautronic.Ng08
{
    using System;
    using System.Collections.Generic;

    using Zalvimex.Core.Decoders.Utilities;
    using Zalvimex.Core.Entities;

    internal static class Ng08MapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.NautronicNg08_Basketball, () => new Protocol(new BasketBallDecoder()) },
            { VendorSport.NautronicNTPult_Basketball, () => new Protocol(new BasketballNTPultDecoder()) },
        };
    }
}
