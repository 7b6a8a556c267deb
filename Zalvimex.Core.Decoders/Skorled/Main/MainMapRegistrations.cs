/*
 * Maps the Skorled basketball model to a factory that builds a Skorled protocol around a new
 * basketball decoder.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Skorled.Main
{
    internal static class MainMapRegistrations
    {
        /// <summary>
        /// Each lookup runs the lambda, so every caller gets its own protocol and decoder instance.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>
        {
            // Skorled
            { VendorSport.Skorled_Basketball       ,() => new SkorledProtocol(new Skorled.Main.BasketBallDecoder())},
        };
    }
}
