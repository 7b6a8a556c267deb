namespace Zalvimex.Core.Decoders.UltraScore
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Entities;
    using Zalvimex.Core.Decoders.UltraScore.Main;

    /// <summary>
    /// UltraScore Map
    /// </summary>
    internal static class UltraScoreMapRegistrations
    {
        /// <summary>
        /// UltraScore Vendor Sports
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
                                                                                         {
                                                                                             {
                                                                                                 VendorSport.UltraScore,
                                                                                                 () =>
                                                                                                     new Protocol(new BasketballDecoder())
                                                                                             }
                                                                                         };
    }
}
