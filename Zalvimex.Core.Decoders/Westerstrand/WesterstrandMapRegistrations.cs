/*
 * Maps the two Westerstrand basketball keys to their protocol and decoder pairs: the fixed 90-byte
 * frame format and the Model200 command format. Each lookup builds new instances.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Westerstrand.Main;
using Zalvimex.Core.Decoders.Westerstrand.Model200;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Westerstrand
{
 public static class WesterstrandMapRegistrations
 {
  /// <summary>
  /// Both decoders are written with full names because each imported namespace defines a
  /// BasketballDecoder, and the bare name would be ambiguous.
  /// </summary>
  internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes
   = new Dictionary<VendorSport, Func<IProtocol>>
   {
          {
           VendorSport.Westerstrand_Basketball,
           () => new WesterstrandProtocol(new Zalvimex.Core.Decoders.Westerstrand.Main.BasketballDecoder())
          },

    {
     VendorSport.Westerstrand200_basketball,
     () => new Westerstrand200Protocol(new Zalvimex.Core.Decoders.Westerstrand.Model200.BasketballDecoder())
    }
   };
 }
}
