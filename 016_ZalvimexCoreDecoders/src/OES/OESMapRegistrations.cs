using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.OES.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.OES
{
    /// <summary>
    /// Maps each configured scoreboard format to a factory that wraps a fresh decoder in a
    /// Protocol, so each lookup builds new decoder state instead of sharing one instance.
    /// </summary>
    internal static class OESMapRegistrations
    {
        /// <summary>
        /// Factories are invoked per lookup; a format missing from this table has no decoder here,
        /// and adding a VendorSport value needs a matching entry to be selectable.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                {
                    VendorSport.Baseball9000Code50,
                    () => new Protocol(new Baseball9000Code50Decoder())
                },
                {
                    VendorSport.BaseballLongformat53,
                    () => new Protocol(new BaseballLongFormat53Decoder())
                },
                {
                    VendorSport.BaseballProLongFormat,
                    () => new Protocol(new BaseballProLongFormatDecoder())
                },
                {
                    VendorSport.BaseballProStandardLongFormat,
                    () => new Protocol(new BaseballProStandardLongFormatDecoder())
                },
                {
                    VendorSport.Baseball,
                    () => new Protocol(new FootBallDecoder())
                },
                {
                    VendorSport.Basketball,
                    () => new Protocol(new BasketBallDecoder())
                },
                {
                    VendorSport.Hockey,
                    () => new Protocol(new HockeyStandardDecoder())
                },
                {
                    VendorSport.Lacrosse,
                    () => new Protocol(new LacrosseDecoder())
                },
                {
                    VendorSport.HockeyPro,
                    () => new Protocol(new HockeyProDecoder())
                },
                {
                    VendorSport.SoccerPro,
                    () => new Protocol(new SoccerProDecoder())
                },
                {
                    VendorSport.Baseball85Longformat85,
                    () => new Protocol(new BaseballLongFormat85Decoder())
                },
                {
                    VendorSport.BaseBall9000,
                    () => new Protocol(new BaseBall9000Decoder())
                },
                {
                    VendorSport.BaseballISC85XFormat,
                    () => new Protocol(new BaseballISC85XDecoder())
                },
                {
                    VendorSport.FootballWireless,
                    () => new Protocol(new FootballWirelessDecoder())
                },
                {
                    VendorSport.Hockey34InningISC85X,
                    () => new Protocol(new ShortHockeyStandardDecoder())
                },
                {
                    VendorSport.AutoDetect,
                    () => new Protocol(new Autodetect())
                },
                {
                    VendorSport.Volleyball,
                    () => new Protocol(new VolleyballDecoder())
                },
                {
                    VendorSport.Wrestling,
                    () => new Protocol(new WrestlingDecoder())
                },
                {
                    VendorSport.HockeyISC85X,
                    () => new Protocol(new HockeyISC85XDecoder())
                }
            };
    }
}
