/*
 * Maps Alge vendor-sport keys to factories that each build a new protocol around a new decoder, so
 * every lookup call yields its own instance.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Alge.Decoders;
using Zalvimex.Core.Decoders.Alge.Timing;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Alge
{
    internal static class AlgeMapRegistrations
    {
        /// <summary>
        /// Timing uses the plain Protocol with a Timing decoder; the CKN entries pair the V1 or V2
        /// protocol with a decoder in the matching mode.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Alge_Timing, () =>
                {
                    const EventType eventId = EventType.Timing;
                    return new Protocol(new TimingDecoder(eventId));
                }
            },
            { VendorSport.AlgeTimingCKN_V1_Basketball, () => new Ckn.ProtocolV1(new Ckn.BasketballDecoder(Ckn.CknMode.V1)) },
            { VendorSport.AlgeTimingCKN_V2_Basketball, () => new Ckn.ProtocolV2(new Ckn.BasketballDecoder(Ckn.CknMode.V2)) }
        };
    }
}
