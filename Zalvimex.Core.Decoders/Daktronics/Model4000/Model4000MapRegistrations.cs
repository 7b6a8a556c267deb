/*
 * Maps each supported sport selection to a factory that builds a ProtocolV2 framing layer around a
 * newly created sport decoder. Both basketball codes use BasketballDecoder, so they decode the
 * same payload layout.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    /// <summary>
    /// The values are factories rather than instances, so each invocation yields its own protocol
    /// and its own decoder. The reused sport object inside that decoder is therefore not shared
    /// with protocols built by other invocations.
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
            { VendorSport.Daktronics4000_Football,         () => new ProtocolV2(new FootballDecoder()) },
            { VendorSport.Daktronics4000_Football_Code27,       () => new ProtocolV2(new FootballCode27Decoder()) },
            { VendorSport.Daktronics4000_Hockey,           () => new ProtocolV2(new HockeyDecoder()) },
            { VendorSport.Daktronics4000_BaseballSoftball,         () => new ProtocolV2(new BaseballSoftballDecoder()) },
            { VendorSport.Daktronics4000_Volleyball,       () => new ProtocolV2(new VolleyballDecoder()) },
            { VendorSport.Daktronics4000_Soccer,           () => new ProtocolV2(new SoccerDecoder()) },
            { VendorSport.Daktronics4000_Basketball_Code3,       () => new ProtocolV2(new BasketballDecoder()) },
            { VendorSport.Daktronics4000_Basketball_Code4,  () => new ProtocolV2(new BasketballDecoder()) },
        };

    }
}
