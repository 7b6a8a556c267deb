/*
 * Registers one Bodet vendor code, basketball. Each call of its factory builds a new BodetProtocol
 * around a new BasketballDecoder, so each protocol has its own decoder state.
 */
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;
using VendorCode = Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.Bodet
{
    internal static class BodetMapRegistrations
    {
        // Key  = VendorId
        // Value = protocol factory
        internal static readonly Dictionary<VendorCode, Func<IProtocol>> VendorCodes = new Dictionary<VendorCode, Func<IProtocol>>()
        {
            { VendorCode.Bodet_Basketball, () => new Main.BodetProtocol(new Main.BasketballDecoder()) },
        };
    }
}
