/*
 * Registers factories for five sports that all share the same framing Protocol and differ only in
 * the decoder passed to it.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    public class MainMapRegistrations
    {
        /// <summary>
        /// Each invocation creates a fresh decoder, so the Sport object a decoder keeps is never
        /// shared between protocols.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.AllAmerican_Baseball, () => new Protocol(new BaseballDecoder()) },
            { VendorSport.AllAmerican_Football, () => new Protocol(new FootballDecoder()) },
            { VendorSport.AllAmerican_Basketeball, () => new Protocol(new BasketballDecoder()) },
            { VendorSport.AllAmerican_Volleyball, () => new Protocol(new VolleyballDecoder()) },
            { VendorSport.AllAmerican_Hockey, () => new Protocol(new HockeyDecoder()) }
        };
    }
}
