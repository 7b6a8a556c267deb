using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using static Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    /// <summary>
    /// Maps each vendor sport to a factory that builds a fresh protocol and decoder, so no decoder
    /// state is shared between connections.
    /// </summary>
    internal static class MainMapRegistrations
    {
        /// <summary>
        /// Keys without "2"/"V2", plus Baseketball1 and Bakseball6, use the older framing; the rest
        /// use ProtocolV2, which filters on the packet type byte.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes
            = new Dictionary<VendorSport, Func<IProtocol>>{
                    {Baseketball1, () => new Protocol(new BasketballDecoder())}, 
                    {Bakseball6, () => new Protocol(new Basketball106Decoder())},
                    {Lacrosse, ()=>new Protocol(new LacrosseDecoder())},
                    {Soccer,()=>new Protocol(new SoccerDecoder())},
                    {Football,()=>new Protocol(new FootballDecoder())},
                    {Lacrosse2,()=>new ProtocolV2(new LacrosseDecoder())},
                    {Soccer2,()=>new ProtocolV2(new SoccerDecoder())},
                    {Football2,()=>new ProtocolV2(new FootballDecoder())},
                    {Football3, () => new ProtocolV2(new Football111Decoder())},
                    {Basketball1V2,()=>new ProtocolV2(new Basketball555Decoder())},
                    {Basketball6V2, () => new ProtocolV2(new BaseballDecoder())},
                    {Hockey, () => new ProtocolV2(new HockeyDecoder())},
                    {Basketball8V2, () => new ProtocolV2(new BaseballDecoder())},
                };
    }
}
