/*
 * Maps each Fairplay VendorSport code to a factory that pairs the Fairplay Protocol framer with
 * the decoder for that scoreboard layout. Several codes share a decoder class. FootballDecoder
 * serves codes 23 to 27, and BasketballDecoder serves codes 1, 2, 9, 10, 11 and 12.
 * BasketballCode5Code6Decoder serves codes 5 and 6, and BaseballSoftball31Decoder serves both
 * baseball and softball code 31.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    static class MainMapRegistrations
    {
        /// <summary>
        /// The values are factories, so each lookup builds a new Protocol and a new decoder. The
        /// decoders shown keep a mutable sport object, and two streams sharing one instance would
        /// write into the same object. The collection initializer calls Add, so a repeated key
        /// would throw when the type initializes. Protocol here is the Fairplay.Main framer in the
        /// same namespace.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Fairplay_Football_Code24      , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Fairplay_Baseball_Code31       , () => new Protocol(new BaseballSoftball31Decoder()) },
            { VendorSport.Fairplay_Softball_Code31       , () => new Protocol(new BaseballSoftball31Decoder()) },
            { VendorSport.Fairplay_Basketball_Code5  , () => new Protocol(new BasketballCode5Code6Decoder()) },
            { VendorSport.Fairplay_Lacrosse         , () => new Protocol(new LacrosseDecoder()) },
            { VendorSport.Fairplay_Soccer_Code22         , () => new Protocol(new Soccer22Decoder()) },
            { VendorSport.Fairplay_BaseballSoftball_Code34       , () => new Protocol(new BaseballSoftball34Decoder()) },
            { VendorSport.Fairplay_BaseballSoftball_Code35       , () => new Protocol(new BaseballSoftball35Decoder()) },
            { VendorSport.Fairplay_Basketball_Code1       , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Fairplay_Basketball_Code9     , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Fairplay_Basketball_Code4      , () => new Protocol(new Basketball4Decoder()) },
            { VendorSport.Fairplay_Basketball_Code6      , () => new Protocol(new BasketballCode5Code6Decoder()) },
            { VendorSport.Fairplay_Football_Code23    , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Fairplay_Basketball_Code10         , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Fairplay_Basketball_Code12    , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Fairplay_Basketball_Code2    , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Fairplay_Baseball_Code33       , () => new Protocol(new BaseballSoftball33Decoder()) },
            { VendorSport.Fairplay_Baseball_Code32       , () => new Protocol(new BaseballSoftball32Decoder()) },
            { VendorSport.Fairplay_Soccer_Code36         , () => new Protocol(new Soccer36Decoder()) },
            { VendorSport.Fairplay_Hockey_Code14         , () => new Protocol(new Hockey14Decoder()) },
            { VendorSport.Fairplay_Basketball_Code0 , () => new Protocol(new Basketball0Decoder()) },
            { VendorSport.Fairplay_Basketball_Code11      , () => new Protocol(new BasketballDecoder()) },
            { VendorSport.Fairplay_Football_Code25   , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Fairplay_Football_Code26   , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Fairplay_Football_Code27   , () => new Protocol(new FootballDecoder()) },
            { VendorSport.Fairplay_Baseball_Code30       , () => new Protocol(new BaseballSoftball30Decoder()) },
            { VendorSport.Fairplay_Volleyball_Code0       , () => new Protocol(new VolleyballDecoder()) },
        };
    }
}
