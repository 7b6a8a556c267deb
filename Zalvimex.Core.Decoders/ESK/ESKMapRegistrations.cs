/*
 * Fills the ESK table from vendor sport to protocol factory with the registrations held by
 * MainMapRegistrations in the ESK Main namespace, through Util.AddRange.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Decoders.ESK.Main;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ESK
{
    internal static class ESKMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes
            = Util.AddRange(new Dictionary<VendorSport, Func<IProtocol>>(), MainMapRegistrations.ProtocolMapRegistrations);
    }
}
