using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    /// <summary>
    /// Each entry is a factory, so every lookup builds its own protocol and decoder with its own
    /// sport state.
    /// </summary>
    internal static class Model4000MapRegistrations
    {
        /// <summary>
        /// Map Sport to decode handlers and score boards.
        /// </summary>
        /// <remarks>
        /// These can get replaced by modules, if the are loaded.
        /// </remarks>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>
		{
            { VendorSport.Football,         () => new ProtocolV2(new FootballDecoder()) },
            { VendorSport.Football27,       () => new ProtocolV2(new FootballCode27Decoder()) },
            { VendorSport.Hockey,           () => new ProtocolV2(new HockeyDecoder()) },
            { VendorSport.Baseball,         () => new ProtocolV2(new BaseballSoftballDecoder()) },
            { VendorSport.Volleyball,       () => new ProtocolV2(new VolleyballDecoder()) },
            { VendorSport.Soccer,           () => new ProtocolV2(new SoccerDecoder()) },
            { VendorSport.Basketball,       () => new ProtocolV2(new BasketballDecoder()) },
            { VendorSport.BasketballShock,  () => new ProtocolV2(new BasketballDecoder()) },
        };

    }
}
