/*
 * Maps each Stramatel vendor-sport setting to a factory that builds a protocol with its decoder.
 * Calling a factory creates a new protocol and decoder. Because decoders keep state between
 * packets, each new instance starts from a fresh sport object. The basketball decoder is paired
 * with both protocol types.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Stramatel.BE04030;
using Zalvimex.Core.Decoders.Stramatel.Main;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Stramatel
{
    internal static class StramatelMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.Stramatel_Basketball, () => new StramatelProtocol(new BasketballDecoder())},
            {VendorSport.Stramatel_Hockey, () => new StramatelProtocol(new HockeyDecoder())},
            {VendorSport.Stramatel_IceHockey, () => new StramatelProtocol(new IceHockeyDecoder())},
            {VendorSport.Stramatel_Hockey452, () => new StramatelProtocol(new Hockey452Decoder())},
            {VendorSport.Stramatel_IceHockeyBE04030, () => new BE04030Protocol(new Main.IceHockeyBE04030Decoder())},
            {VendorSport.Stramatel_BasketballBE04030, () => new BE04030Protocol(new BasketballDecoder())}
        };
    }
}
