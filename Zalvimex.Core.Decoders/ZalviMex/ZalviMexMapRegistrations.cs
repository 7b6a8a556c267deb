/*
 * Builds the lookup from each ZalviMex vendor sport setting to a protocol paired with the matching
 * sport decoder.
 */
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
    /// Fifteen entries: fourteen wrap Protocol around a fixed sport decoder, the autodetect decoder
    /// or the generic one, while Zalvimex_VirtualBot pairs VirtualBot.Protocol with
    /// VirtualBot.Decoder, which takes its sport from the data rather than from the key. Baseball
    /// and softball share BaseballSoftballDecoder, and hockey and lacrosse share
    /// HockeyLacrosseDecoder, each given its EventType.
    /// </summary>
    internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new()
    {
        {VendorSport.ZalvimexSBData_Autodetect, () => new Protocol(new Autodetect())},
        {VendorSport.ZalvimexSBData_Baseball, () => new Protocol(new BaseballSoftballDecoder(EventType.Baseball))},
        {VendorSport.ZalvimexSBData_Football, () => new Protocol(new FootballDecoder())},
        {VendorSport.ZalvimexSBData_Basketball, () => new Protocol(new BasketballDecoder())},
        {VendorSport.ZalvimexSBData_Softball, () => new Protocol(new BaseballSoftballDecoder(EventType.Softball))},
        {VendorSport.ZalvimexSBData_Hockey, () => new Protocol(new HockeyLacrosseDecoder(EventType.Hockey))},
        {VendorSport.ZalvimexSBData_Lacrosse, () => new Protocol(new HockeyLacrosseDecoder(EventType.Lacrosse))},
        {VendorSport.ZalvimexSBData_Soccer, () => new Protocol(new SoccerDecoder())},
        {VendorSport.ZalvimexSBData_Waterpolo, () => new Protocol(new WaterPoloDecoder())},
        {VendorSport.ZalvimexSBData_Tennis, () => new Protocol(new TennisDecoder())},
        {VendorSport.ZalvimexSBData_Volleyball, () => new Protocol(new VolleyballDecoder())},
        {VendorSport.ZalvimexSBData_Wrestling, () => new Protocol(new WrestlingDecoder())},
        {VendorSport.ZalvimexSBData_Swimming, () => new Protocol(new SwimmingDecoder())},
        {VendorSport.ZalvimexSBData_Generic, () => new Protocol(new GenericDecoder())},
        {VendorSport.Zalvimex_VirtualBot, () => new VirtualBot.Protocol(new VirtualBot.Decoder())}
    };
}
