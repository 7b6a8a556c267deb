namespace Zalvimex.Core.Decoders.Uno
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Entities;
    using Zalvimex.Core.Decoders.Uno.Main;

    /// <summary>
    ///     Uno Map [VendorSport,func]
    /// </summary>
    internal static class UnoMapRegistrations
    {
        /// <summary>
        ///     UNO Vendor Sports
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.Uno_Generic, () => new UnoProtocol(new GenericDecoder())},
            {VendorSport.Uno_Basketball, () => new UnoProtocol(new BasketballDecoder())}
        };
    }
}
