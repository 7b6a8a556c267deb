/*
 * Registers the Model 9775 hockey sport with a factory that creates a new Protocol and
 * HockeyDecoder each time it is invoked.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694.Model9775
{
  internal static class Model9775MapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.EversanModel9775_Hockey, () => new Protocol(new HockeyDecoder())}
        };
    }
}
