/*
 * Pairs each listed vendor sport with the Spectrum protocol variant (Main, V2W, V2E or MS250) that
 * frames its packets and the sport decoder that reads the fields. The dictionary stores delegates,
 * not instances, so any caller that needs a decoder must invoke the delegate. V2W and V2E baseball
 * both wrap Main.BaseballDecoder in their own protocol, while MS250 baseball has its own decoder.
 */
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
        /// <summary>
        /// Holds eleven entries: one Main, five V2W, four V2E and one MS250. Indexing it with a
        /// VendorSport not listed here throws KeyNotFoundException. Reading an entry builds nothing
        /// until the returned Func is called.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol >> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.SpectrumV2_Basketball, () => new Main.Protocol(new Main.BasketballDecoder() )},
            {VendorSport.SpectrumV2W_Basketball, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Basketball80Decoder())},
            {VendorSport.SpectrumV2W_Football, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Football81Decoder())},
            {VendorSport.SpectrumV2W_Soccer, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Soccer84Decoder())},
            {VendorSport.SpectrumV2W_Volleyball, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new V2W.VolleyballDecoder())},
            {VendorSport.SpectrumV2W_Baseball, () => new Zalvimex.Core.Decoders.Spectrum.V2W.Protocol(new Main.BaseballDecoder())},
            {VendorSport.SpectrumV2E_Football, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Football82Decoder())},
            {VendorSport.SpectrumV2E_Soccer, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Soccer83Decoder())},
            {VendorSport.SpectrumV2E_Basketball, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Basketball88Decoder())},
            {VendorSport.SpectrumV2E_Baseball, () => new Zalvimex.Core.Decoders.Spectrum.V2E.Protocol(new Main.BaseballDecoder())},
            {VendorSport.SpectrumMS250_Baseball,() => new MS250.Protocol(new MS250.BaseballDecoder())}
        };
    }
}
