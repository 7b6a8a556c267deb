/*
 * Registers a single SwissTiming vendor sport, water polo, whose factory wraps a new
 * WaterPoloDecoder in Protocol rather than ProtocolV2.
 */
namespace Zalvimex.Core.Decoders.SwissTiming
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Decoders.SwissTiming.Main;
    using Zalvimex.Core.Entities;

    /// <summary>
    /// SwissTiming Map
    /// </summary>
    internal static class SwissTimingMapRegistrations
    {
        /// <summary>
        /// Each call builds a fresh decoder, so nothing carries over between uses.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.SwissTiming_WaterPolo, () => new Protocol(new WaterPoloDecoder()) },
        };
    }
}
