/*
 * Registers two Compulink drag racing vendor codes, each building a Protocol around a new
 * DragRacingDecoder. The detail variant passes true, which makes the decoder report channel '1'
 * instead of '0'.
 */
using Zalvimex.Core.Decoders.Compulink.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;

namespace Zalvimex.Core.Decoders.Compulink
{
    static class CompulinkMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Compulink_DragRacing,
            () => { return new Protocol(new DragRacingDecoder(false)); } },

            { VendorSport.Compulink_DragRacingDetail,
            () => { return new Protocol(new DragRacingDecoder(true)); } }

        };
    }
}
