/*
 * Maps each vendor sport to a factory that pairs a framing protocol with a sport decoder, so every
 * lookup builds a new protocol and decoder. Both basketball entries use AnatecWirelessProtocol,
 * and only Anatec_Baseball uses AnatecProtocol.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Anatec.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Anatec
{
    /// <summary>
    /// A duplicate key in the initializer throws when the class is first used.
    /// </summary>
    internal static class AnatecMapRegistrations
    {
        /// <summary>
        /// The basketball decoder reads bytes up to 21, so it takes the 23-byte wireless framing.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.Anatec_Baseball,() => new AnatecProtocol(new BaseballDecoder())},
            {VendorSport.Anatec_Basketball,() => new AnatecWirelessProtocol(new BasketballDecoder())},
            {VendorSport.Anatec_Wireless_Basketball,() => new AnatecWirelessProtocol(new BasketballDecoder())},
            {VendorSport.Anatec_Wireless_Baseball,() => new AnatecWirelessProtocol(new BaseballDecoder())}
        };
    }
}
