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
        /// Maps Daktronics 4000 codes to protocol factories, building a new protocol and sport
        /// decoder on every lookup. Code145 and Code167 map to two different football decoders, so
        /// they are decoded differently.
        /// </summary>
        internal static readonly Dictionary<DecoderCode, Func<IProtocol>>
                ProtocolMapRegistrations =
                    new Dictionary<DecoderCode, Func<IProtocol>>
                    {
                        {
                            DecoderCode.Code129, () => new PIC55AADaktronics4000Protocol(new HockeyDecoder())
                        },
                        {
                            DecoderCode.Code144, () => new PIC55AADaktronics4000Protocol(new BaseballSoftballDecoder())
                        },
                        {
                            DecoderCode.Code145, () => new PIC55AADaktronics4000Protocol(new FootballDecoder())
                        },
                        {
                            DecoderCode.Code146, () => new PIC55AADaktronics4000Protocol(new BasketballDecoder())
                        },
                        {
                            DecoderCode.Code147, () => new PIC55AADaktronics4000Protocol(new VolleyballDecoder())
                        },
                        {
                            DecoderCode.Code148, () => new PIC55AADaktronics4000Protocol(new SoccerDecoder())
                        },
                        {
                            DecoderCode.Code167, () => new PIC55AADaktronics4000Protocol(new FootballCode27Decoder())
                        }
                    };
    }
}
