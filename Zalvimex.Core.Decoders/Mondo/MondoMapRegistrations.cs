/*
 * Maps the Mondo basketball key to a factory that builds a protocol around a basketball decoder.
 */
namespace Zalvimex.Core.Decoders.Mondo
{
    using System;
    using System.Collections.Generic;
    using Main;
    using Zalvimex.Core.Entities;

    internal static class MondoMapRegistrations
    {
        /// <summary>
        /// Sports without an entry here get no protocol from this table.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.Mondo_Basketball, () => new Main.MondoProtocol(new Main.BasketballDecoder())},
        };
    }
}
