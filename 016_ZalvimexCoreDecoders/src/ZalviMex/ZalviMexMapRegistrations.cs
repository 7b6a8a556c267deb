using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.ZalviMex.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.ZalviMex;

/// <summary>
/// Maps each ZalviMex vendor sport to a factory, so every lookup returns a new protocol and decoder
/// with no shared state.
/// </summary>
internal static class ZalviMexMapRegistrations
{
    /// <summary>
    /// VBot uses the VirtualBot framing and a decoder that picks the sport from the data; every
    /// other entry shares the main Protocol.
    /// </summary>
    internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new()
    {
        {VendorSport.AutoDetection, () => new Protocol(new Autodetect())},
        {VendorSport.Baseball, () => new Protocol(new BaseballSoftballDecoder(EventType.Baseball))},
        {VendorSport.Football, () => new Protocol(new FootballDecoder())},
        {VendorSport.Basketball, () => new Protocol(new BasketballDecoder())},
        {VendorSport.Softball, () => new Protocol(new BaseballSoftballDecoder(EventType.Softball))},
        {VendorSport.Hockey, () => new Protocol(new HockeyLacrosseDecoder(EventType.Hockey))},
        {VendorSport.Lacrosse, () => new Protocol(new HockeyLacrosseDecoder(EventType.Lacrosse))},
        {VendorSport.Soccer, () => new Protocol(new SoccerDecoder())},
        {VendorSport.WaterPolo, () => new Protocol(new WaterPoloDecoder())},
        {VendorSport.Tennis, () => new Protocol(new TennisDecoder())},
        {VendorSport.Volleyball, () => new Protocol(new VolleyballDecoder())},
        {VendorSport.Wrestling, () => new Protocol(new WrestlingDecoder())},
        {VendorSport.Swimming, () => new Protocol(new SwimmingDecoder())},
        {VendorSport.VBot, () => new VirtualBot.Protocol(new VirtualBot.Decoder())}
    };
}
