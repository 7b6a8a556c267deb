using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    internal static class Mp80MapRegistrations
    {
        /// <summary>
        /// Each lookup returns a factory, so every caller gets a new Protocol around its own
        /// decoder and no decoded state is shared.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Baseball,  () => new Protocol(new BaseballDecoder()) },
            { VendorSport.Football,  () => new Protocol(new FootballDecoder()) },
            { VendorSport.Basketball, () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Soccer, () => new Protocol(new SoccerDecoder()) },
            { VendorSport.Hockey, () => new Protocol(new HockeyDecoder()) },
            { VendorSport.BaseballInline, () => new Protocol(new BaseBallMp70InlineDecoder()) },
            { VendorSport.Volleyball, () => new Protocol(new VolleyballDecoder()) }
        };
    }
}
