/*
 * Registers the Model9000 football and basketball decoders, each factory wrapping a fresh decoder
 * in a new 34-byte Model9000 protocol.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using static Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.AllAmerican.Model9000
{
    using ProtocolPair = Dictionary<VendorSport, Func<IProtocol>>;

    internal static class Model9000MapRegistrations
    {
        /// <summary>
        /// Each call builds a new decoder, so protocol instances do not share decoded state.
        /// </summary>
        internal static readonly ProtocolPair VendorCodes = new ProtocolPair
        {
            {
                AllAmerican9000_Football,
                () => new Protocol(new FootballDecoder())
            },
            {
                AllAmerican9000_Baskteball,
                () => new Protocol(new BasketballDecoder())
            },
        };
    }
}
