using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    /// <summary>
    /// Maps each sport to a factory, not an instance. Every lookup gets a new Protocol with its own
    /// decoder, and decoder state is never shared.
    /// </summary>
    public class MainMapRegistrations
    {
        /// <summary>
        /// A duplicate key in this initializer throws when the type is first used.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.AllAmericanBaseball, () => new Protocol(new BaseballDecoder()) },
            { VendorSport.AllAmericanFootball, () => new Protocol(new FootballDecoder()) },
            { VendorSport.AllAmericanBasketball, () => new Protocol(new BasketballDecoder()) },
            { VendorSport.AllAmericanVolleyball, () => new Protocol(new VolleyballDecoder()) },
            { VendorSport.AllAmericanHockey, () => new Protocol(new HockeyDecoder()) }
        };
    }
}
