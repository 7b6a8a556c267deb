using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    /// <summary>
    /// Maps each vendor and sport choice to a factory for its protocol.
    /// </summary>
    internal static class PublicMapRegistrations
    {
        /// <summary>
        /// Factories rather than instances: every call builds a new protocol and decoder, so state
        /// such as the reused sport record is never shared between consumers.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                {
                    VendorSport.DaktronicsBaseballPublic,
                    () => new Protocol(new BaseballSoftballPublicDecoder(EventType.Baseball))
                },
                {
                    VendorSport.DaktronicsSoftballPublic,
                    () => new Protocol(new BaseballSoftballPublicDecoder(EventType.Softball))
                },
                {
                    VendorSport.DaktronicsFootballPublic,
                    () => new Protocol(new FootballPublicDecoder())
                },
                {
                    VendorSport.DaktronicsBasketballPublic,
                    () => new Protocol(new BasketballPublicDecoder())
                },
                {
                    VendorSport.DaktronicsHockeyPublic,
                    () => new Protocol(new HockeyLacrossePublicDecoder(EventType.Hockey))
                },
                {
                    VendorSport.DaktronicsLacrossePublic,
                    () => new Protocol(new HockeyLacrossePublicDecoder(EventType.Lacrosse))
                },
                {
                    VendorSport.DaktronicsVolleyballPublic,
                    () => new Protocol(new VolleyballPublicDecoder())
                },
                {
                    VendorSport.DaktronicsSoccerPublic,
                    () => new Protocol(new SoccerPublicDecoder())
                },
                {
                    VendorSport.DaktronicsSwimmingPublic,
                    () => new Protocol(new SwimmingPublicDecoder())
                },
                {
                    VendorSport.DaktronicsRodeoPublic,
                    () => new Protocol(new RodeoPublicDecoder())
                },
            };
    }
}
