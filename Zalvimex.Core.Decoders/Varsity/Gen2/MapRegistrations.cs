/*
 * Maps each Varsity Gen2 VendorSport to a factory that builds a new Protocol around a new sport
 * decoder on every call. Two protocols made from the same entry therefore never share decoder
 * state.
 */
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal static class MapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            { VendorSport.VarsityGen2_Baseball, () => new Protocol(new BaseballDecoder()) },
            { VendorSport.VarsityGen2_Basketball, () => new Protocol(new BasketballDecoder()) },
            { VendorSport.VarsityGen2_Football, () => new Protocol(new FootballDecoder()) },
            { VendorSport.VarsityGen2_Volleyball, () => new Protocol(new VolleyballDecoder()) },
            { VendorSport.VarsityGen2_Hockey, () => new Protocol(new HockeyDecoder()) },
       };
    }
}
