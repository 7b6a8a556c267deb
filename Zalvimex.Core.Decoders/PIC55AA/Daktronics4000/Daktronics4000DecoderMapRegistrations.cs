/*
 * Associates every Daktronics 4000 vendor-sport code with a factory that wraps a new sport decoder
 * in a PIC55AADaktronics4000Protocol. All seven sports therefore share one framing path and differ
 * only in how the payload is read. Each factory call builds a fresh protocol and decoder, so the
 * objects it returns share no instances.
 */
using System;
using System.Collections.Generic;
using DecoderCode = Zalvimex.Core.Entities.VendorSport;
using Zalvimex.Core.Decoders.Daktronics.Model4000;

namespace Zalvimex.Core.Decoders.PIC55AA.Daktronics4000
{
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once ClassNeverInstantiated.Global
    internal static class Daktronics4000DecoderMapRegistrations
    {
        /// <summary>
        /// The collection initializer calls Add for each pair, so a repeated code would throw when
        /// the class is first initialized. Football and Football_Code27 are separate keys with
        /// different decoder types.
        /// </summary>
        internal static readonly Dictionary<DecoderCode, Func<IProtocol>>
                ProtocolMapRegistrations =
                    new Dictionary<DecoderCode, Func<IProtocol>>
                    {
                        {
                            DecoderCode.PIC55AA_Daktronics4000_Hockey, () => new PIC55AADaktronics4000Protocol(new HockeyDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_Daktronics4000_BaseballSoftball, () => new PIC55AADaktronics4000Protocol(new BaseballSoftballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_Daktronics4000_Football, () => new PIC55AADaktronics4000Protocol(new FootballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_Daktronics4000_Basketball, () => new PIC55AADaktronics4000Protocol(new BasketballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_Daktronics4000_Volleyball, () => new PIC55AADaktronics4000Protocol(new VolleyballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_Daktronics4000_Soccer, () => new PIC55AADaktronics4000Protocol(new SoccerDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_Daktronics4000_Football_Code27, () => new PIC55AADaktronics4000Protocol(new FootballCode27Decoder())
                        }
                    };
    }
}
