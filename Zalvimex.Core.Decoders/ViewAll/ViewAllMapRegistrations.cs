/*
 * Registers the single ViewAll basketball key. Each lookup builds a new ViewAllProtocol around a
 * new BasketballDecoder, so no two protocols share decoder state.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.ViewAll.Main;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.ViewAll
{
    static class ViewAllMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
          {
              VendorSport.ViewAll_Basketball,
              () => new ViewAllProtocol(new BasketballDecoder())
          },
        };
    }
}
