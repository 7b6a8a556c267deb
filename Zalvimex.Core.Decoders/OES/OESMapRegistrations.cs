/*
 * Maps each OES vendor sport to a factory that builds a Protocol around a new instance of the
 * matching decoder. Invoking an entry twice yields two separate protocol and decoder objects, so
 * state held by one decoder instance is not shared through this table. The table lists the
 * fixed-layout decoders, including layouts that no packet length in Autodetect selects. It also
 * lists the Autodetect wrapper itself, which chooses among twelve of these decoders by packet
 * length.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.OES.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.OES
{
    internal static class OESMapRegistrations
    {
        /// <summary>
        /// A caller looks up its configured VendorSport and invokes the stored factory; a sport not
        /// listed here is simply not found. Keys must be unique, because the collection initializer
        /// adds each entry in turn and a repeated key throws during static initialization. Seven
        /// keys have no entry in Autodetect's length table: Baseball9000Code50,
        /// BaseballLongFormat53, BaseballProLongFormat, BaseballProStandardLongFormat, Wrestling,
        /// Hockey_ISC85X and AutoDetect itself. Autodetect can never switch to any of them.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                {
                    VendorSport.OES_Baseball9000Code50,
                    () => new Protocol(new Baseball9000Code50Decoder())
                },
                {
                    VendorSport.OES_BaseballLongFormat53,
                    () => new Protocol(new BaseballLongFormat53Decoder())
                },
                {
                    VendorSport.OES_BaseballProLongFormat,
                    () => new Protocol(new BaseballProLongFormatDecoder())
                },
                {
                    VendorSport.OES_BaseballProStandardLongFormat,
                    () => new Protocol(new BaseballProStandardLongFormatDecoder())
                },
                {
                    VendorSport.OES_Football,
                    () => new Protocol(new FootBallDecoder())
                },
                {
                    VendorSport.OES_Basketball,
                    () => new Protocol(new BasketBallDecoder())
                },
                {
                    VendorSport.OES_HockeyStandard,
                    () => new Protocol(new HockeyStandardDecoder())
                },
                {
                    VendorSport.OES_Lacrosse,
                    () => new Protocol(new LacrosseDecoder())
                },
                {
                    VendorSport.OES_HockeyPro,
                    () => new Protocol(new HockeyProDecoder())
                },
                {
                    VendorSport.OES_SoccerPro,
                    () => new Protocol(new SoccerProDecoder())
                },
                {
                    VendorSport.OES_BaseballLongFormat85,
                    () => new Protocol(new BaseballLongFormat85Decoder())
                },
                {
                    VendorSport.OES_Baseball9000,
                    () => new Protocol(new BaseBall9000Decoder())
                },
                {
                    VendorSport.OES_BaseballISC85X,
                    () => new Protocol(new BaseballISC85XDecoder())
                },
                {
                    VendorSport.OES_FootballWireless,
                    () => new Protocol(new FootballWirelessDecoder())
                },
                {
                    VendorSport.OES_ShortHockeyStandard,
                    () => new Protocol(new ShortHockeyStandardDecoder())
                },
                {
                    VendorSport.OES_AutoDetect,
                    () => new Protocol(new Autodetect())
                },
                {
                    VendorSport.OES_Volleyball,
                    () => new Protocol(new VolleyballDecoder())
                },
                {
                    VendorSport.OES_Wrestling,
                    () => new Protocol(new WrestlingDecoder())
                },
                {
                    VendorSport.OES_Hockey_ISC85X,
                    () => new Protocol(new HockeyISC85XDecoder())
                }
            };
    }
}
