/*
 * Maps each Model 9364 vendor sport to a factory that builds a new Protocol around a new decoder,
 * so each protocol created this way has its own snapshot.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9364
{
    internal static class Model9364MapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.EversanModel9364_Lacrosse, () => new Protocol(new LacrosseDecoder())},
            {VendorSport.EversanModel9364_Football, () => new Protocol(new FootballDecoder())}
        };
    }
}
