/*
 * Builds one lookup from VendorSport to protocol factory by nesting Util.AddRange calls around a
 * new empty dictionary, which is fed the main, 9364, 9694 and 9775 tables in that order.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Eversan.Main;
using Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9364;
using Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694.Model9694;
using Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694.Model9775;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Eversan
{
    static class EversanMapRegistrations
    {
        /// <summary>
        /// Runs once when the type initializes, and the innermost call runs first.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = 
            Util.AddRange(Util.AddRange(Util.AddRange(
                Util.AddRange(new Dictionary<VendorSport, Func<IProtocol>>(),
                              MainMapRegistrations.VendorCodes), Model9364MapRegistrations.VendorCodes), Model9694MapRegistrations.VendorCodes),
                          Model9775MapRegistrations.VendorCodes);
    }
}
