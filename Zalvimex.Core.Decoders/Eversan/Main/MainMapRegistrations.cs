/*
 * Maps each Eversan vendor sport to a factory that builds a framing protocol around a fresh
 * decoder, so each lookup gets its own decoder state instead of sharing one.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using static Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    /// <summary>
    /// Protocol entries frame on 0x01/0x02 start bytes and a length byte. ProtocolV2 entries take
    /// the expected packet type from the bot's vendor code, so the same decoder class can appear
    /// under several keys, as LacrosseDecoder does under both framings.
    /// </summary>
    internal static class MainMapRegistrations
    {
        /// <summary>
        /// Keys without "2"/"V2", plus Baseketball1 and Eversan_Basketball_Code29, use the older framing; the rest
        /// use ProtocolV2, which filters on the packet type byte.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes
            = new Dictionary<VendorSport, Func<IProtocol>>{
                    {Eversan_Basketball_Code25, () => new Protocol(new BasketballDecoder())}, 
                    {Eversan_Basketball_Code29, () => new Protocol(new Basketball106Decoder())},
                    {Eversan_Lacrosse_Code15, ()=>new Protocol(new LacrosseDecoder())},
                    {Eversan_Soccer_Code15,()=>new Protocol(new SoccerDecoder())},
                    {Eversan_Football,()=>new Protocol(new FootballDecoder())},
                    {EversanV2_Lacrosse_Code135,()=>new ProtocolV2(new LacrosseDecoder())},
                    {EversanV2_Soccer_Code135,()=>new ProtocolV2(new SoccerDecoder())},
                    {EversanV2_Football,()=>new ProtocolV2(new FootballDecoder())},
                    {EversanV2_Football_Code111, () => new ProtocolV2(new Football111Decoder())},
                    {EversanV2_Basketball,()=>new ProtocolV2(new Basketball555Decoder())},
                    {EversanV2_Baseball_Code135, () => new ProtocolV2(new BaseballDecoder())},
                    {EversanV2_Hockey_Code131, () => new ProtocolV2(new HockeyDecoder())},
                    {EversanV2_Baseball_Code70, () => new ProtocolV2(new BaseballDecoder())},
                };
    }
}
