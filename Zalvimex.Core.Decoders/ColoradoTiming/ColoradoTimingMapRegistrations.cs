/*
 * Registers four Colorado Timing vendor codes, pairing the first and the V2 framing each with the
 * water polo decoder and with the swimming decoder. Every factory call creates a new protocol and
 * a new decoder, so two protocols built here never share a decoder.
 */
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;
using VendorCode = Zalvimex.Core.Entities.VendorSport;


namespace Zalvimex.Core.Decoders.ColoradoTiming
{
    internal static class ColoradoTimingMapRegistrations
    {
        // Key  = VendorId
        // Value = protocol factory
        internal static readonly Dictionary<VendorCode, Func<IProtocol>> VendorCodes = new Dictionary<VendorCode, Func<IProtocol>>()
        {
            { VendorCode.ColoradoTiming_Waterpolo, () => new Main.ColoradoTimingProtocol(new Main.WaterpoloDecoder()) },
            { VendorCode.ColoradoTiming_Swimming, () => new Main.ColoradoTimingProtocol(new Main.SwimmingDecoder()) },
            { VendorCode.ColoradoTimingV2_Waterpolo, () => new Main.ColoradoTimingProtocolV2(new Main.WaterpoloDecoder()) },
            { VendorCode.ColoradoTimingV2_Swimming, () => new Main.ColoradoTimingProtocolV2(new Main.SwimmingDecoder()) },
        };
    }
}
