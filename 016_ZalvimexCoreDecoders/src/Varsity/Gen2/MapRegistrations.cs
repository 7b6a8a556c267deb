using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal static class MapRegistrations
    {
        /// <summary>
        /// These are factories, so each lookup builds a new Protocol and decoder. Decoders hold
        /// per-game state, so sharing one between sources would mix their data.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            { VendorSport.Baseball, () => new Protocol(new BaseballDecoder()) },
            { VendorSport.Basketball, () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Football, () => new Protocol(new FootballDecoder()) },
            { VendorSport.Volleyball, () => new Protocol(new VolleyballDecoder()) },
            { VendorSport.Hockey, () => new Protocol(new HockeyDecoder()) },
       };
    }
}
