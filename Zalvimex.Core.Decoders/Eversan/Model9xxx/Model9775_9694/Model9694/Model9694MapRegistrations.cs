/*
 * Registers the Model 9694 hockey sport with a factory that creates a new Protocol and
 * HockeyDecoder on each call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx.Model9775_9694.Model9694
{
  internal static class Model9694MapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            {VendorSport.EversanModel9694_Hockey, () => new Protocol(new HockeyDecoder())}
        };
    }
}
