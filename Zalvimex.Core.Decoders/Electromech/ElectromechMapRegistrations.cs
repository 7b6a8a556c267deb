/*
 * Maps each Electromech vendor sport to a factory that builds a new ProtocolV2 around the matching
 * decoder, so every lookup gets its own protocol and decoder with no shared state.
 */
namespace Zalvimex.Core.Decoders.Electromech
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Decoders.Electromech.Main;
    using Zalvimex.Core.Decoders.Utilities;
    using Zalvimex.Core.Entities;

    /// <summary>
    /// Electromech Map
    /// </summary>
    internal static class ElectromechMapRegistrations
    {
        /// <summary>
        /// Hockey and lacrosse share LxHockeyLacrosseDecoder and differ only by the EventType
        /// passed in; a VendorSport missing here has no Electromech entry.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Electromech_LxHockey, () => new ProtocolV2(new LxHockeyLacrosseDecoder(EventType.Hockey)) },
            { VendorSport.Electromech_LxLacrosse, () => new ProtocolV2(new LxHockeyLacrosseDecoder(EventType.Lacrosse)) },
            { VendorSport.Electromech_Soccer, () => new ProtocolV2(new SoccerDecoder()) },
            { VendorSport.Electromech_LxSoccer, () => new ProtocolV2(new LxSoccerDecoder()) },
            { VendorSport.Electromech_Volleyball, () => new ProtocolV2(new VolleyballDecoder()) },
        };
    }
}
