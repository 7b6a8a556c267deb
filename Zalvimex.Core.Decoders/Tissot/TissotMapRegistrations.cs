namespace Zalvimex.Core.Decoders.Tissot
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Entities;
    using Zalvimex.Core.Decoders.Tissot.Main;

    /// <summary>
    /// Tissot Map
    /// </summary>
    internal static class TissotMapRegistrations
    {
        /// <summary>
        /// Tissot Vendor Sports
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.Tissot_Basketball, () => new Protocol(new BasketballDecoder())}
        };
    }
}
