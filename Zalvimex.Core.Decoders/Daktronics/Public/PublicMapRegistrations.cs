/*
 * Maps each public scoreboard VendorSport to a factory that builds a Protocol around the matching
 * sport decoder, with ten entries in all.
 */
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    internal static class PublicMapRegistrations
    {
        /// <summary>
        /// Each call to a factory creates a new Protocol and decoder, so the sport object a decoder
        /// reuses is never shared between two protocols. Baseball and softball share
        /// BaseballSoftballPublicDecoder, and hockey and lacrosse share
        /// HockeyLacrossePublicDecoder. In each pair, the EventType argument is what tells the
        /// results apart.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                {
                    VendorSport.DaktronicsPublic_Baseball,
                    () => new Protocol(new BaseballSoftballPublicDecoder(EventType.Baseball))
                },
                {
                    VendorSport.DaktronicsPublic_Softball,
                    () => new Protocol(new BaseballSoftballPublicDecoder(EventType.Softball))
                },
                {
                    VendorSport.DaktronicsPublic_Football,
                    () => new Protocol(new FootballPublicDecoder())
                },
                {
                    VendorSport.DaktronicsPublic_Basketball,
                    () => new Protocol(new BasketballPublicDecoder())
                },
                {
                    VendorSport.DaktronicsPublic_Hockey,
                    () => new Protocol(new HockeyLacrossePublicDecoder(EventType.Hockey))
                },
                {
                    VendorSport.DaktronicsPublic_Lacrosse,
                    () => new Protocol(new HockeyLacrossePublicDecoder(EventType.Lacrosse))
                },
                {
                    VendorSport.DaktronicsPublic_Volleyball,
                    () => new Protocol(new VolleyballPublicDecoder())
                },
                {
                    VendorSport.DaktronicsPublic_Soccer,
                    () => new Protocol(new SoccerPublicDecoder())
                },
                {
                    VendorSport.DaktronicsPublic_Swimming,
                    () => new Protocol(new SwimmingPublicDecoder())
                },
                {
                    VendorSport.DaktronicsPublic_Rodeo,
                    () => new Protocol(new RodeoPublicDecoder())
                },
            };
    }
}
