using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Spectrum.Main;
using Zalvimex.Core.Decoders.Spectrum.MS250;
using Zalvimex.Core.Decoders.Spectrum.V2E;
using Zalvimex.Core.Decoders.Spectrum.V2W;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Spectrum
{
    /// <summary>
    /// Maps each vendor sport to a factory, so every lookup builds a new Protocol and decoder with
    /// its own state.
    /// </summary>
    internal static class SpectrumMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol >> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.Basketball, () => new Main.Protocol(new Main.BasketballDecoder() )},
            {VendorSport.BasketballV2W, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Basketball80Decoder())},
            {VendorSport.FootballV2W, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Football81Decoder())},
            {VendorSport.SoccerV2W, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Soccer84Decoder())},
            {VendorSport.VolleyballV2W, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new V2W.VolleyballDecoder())},
            {VendorSport.BaseballV2W, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Main.BaseballDecoder())},
            {VendorSport.FootballV2E, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Football82Decoder())},
            {VendorSport.SoccerV2E, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Soccer83Decoder())},
            {VendorSport.BasketballV2E, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Basketball88Decoder())},
            {VendorSport.BaseballV2E, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Main.BaseballDecoder())},
            {VendorSport.BaseballMs250,() => new MS250.Protocol(new MS250.BaseballDecoder())}
        };
    }
}
