using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    /// <summary>
    /// Maps each sport code to a factory, so every lookup builds a new Protocol and decoder with
    /// its own state.
    /// </summary>
    static class MainMapRegistrations
    {
        /// <summary>
        /// Several codes share one decoder type; adding a code means adding a row here pointing at
        /// the decoder whose byte layout matches.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.FootBallIbm      , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Baseball31       , () => new Protocol(new BaseballSoftball31Decoder()) },
            { VendorSport.SoftBall31       , () => new Protocol(new BaseballSoftball31Decoder()) },
            { VendorSport.BasketballCode5  , () => new Protocol(new BasketballCode5Code6Decoder()) },
            { VendorSport.Lacrosse         , () => new Protocol(new LacrosseDecoder()) },
            { VendorSport.Soccer22         , () => new Protocol(new Soccer22Decoder()) },
            { VendorSport.Baseball34       , () => new Protocol(new BaseballSoftball34Decoder()) },
            { VendorSport.Baseball35       , () => new Protocol(new BaseballSoftball35Decoder()) },
            { VendorSport.Basketball       , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Basketball61     , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Basketball4      , () => new Protocol(new Basketball4Decoder()) },
            { VendorSport.Basketball6      , () => new Protocol(new BasketballCode5Code6Decoder()) },
            { VendorSport.FootballIbm64    , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Cxwave68         , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Basketball120    , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Basketball121    , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Baseball33       , () => new Protocol(new BaseballSoftball33Decoder()) },
            { VendorSport.Baseball32       , () => new Protocol(new BaseballSoftball32Decoder()) },
            { VendorSport.Soccer36         , () => new Protocol(new Soccer36Decoder()) },
            { VendorSport.Hockey14         , () => new Protocol(new Hockey14Decoder()) },
            { VendorSport.BasketballFairplay , () => new Protocol(new Basketball0Decoder()) },
            { VendorSport.Basketball127      , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.FootballIbm601   , () => new Protocol(new FootballDecoder()) },
            { VendorSport.FootballIbm602   , () => new Protocol(new FootballDecoder()) },
            { VendorSport.FootballIbm603   , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Baseball30       , () => new Protocol(new BaseballSoftball30Decoder()) },
            { VendorSport.volleyball       , () => new Protocol(new VolleyballDecoder()) },
        };
    }
}
