/*
 * Maps each MP80 vendor sport to a factory that builds a Protocol around the matching packet
 * decoder. The table also holds one MP70 inline baseball entry.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    internal static class Mp80MapRegistrations
    {
        /// <summary>
        /// Each call to a factory creates a new decoder, so every protocol keeps its own sport
        /// state and no two protocols share one.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.FairplayMP80_Baseball,  () => new Protocol(new BaseballDecoder()) },
            { VendorSport.FairplayMP80_Football,  () => new Protocol(new FootballDecoder()) },
            { VendorSport.FairplayMP80_Basketball, () => new Protocol(new BasketballDecoder()) },
            { VendorSport.FairplayMP80_Soccer, () => new Protocol(new SoccerDecoder()) },
            { VendorSport.FairplayMP80_Hockey, () => new Protocol(new HockeyDecoder()) },
            { VendorSport.FairPlayMP70_BaseBallInLine, () => new Protocol(new BaseBallMp70InlineDecoder()) },
            { VendorSport.FairPlayMP80_Volleyball, () => new Protocol(new VolleyballDecoder()) }
        };
    }
}
