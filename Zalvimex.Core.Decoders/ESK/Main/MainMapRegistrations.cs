namespace Zalvimex.Core.Decoders.ESK.Main
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Entities;

    /// <summary>
    /// No ESK protocol exists yet, so nothing is registered.
    /// </summary>
    internal static class MainMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>();
    }
}
