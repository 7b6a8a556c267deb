/*
 * Builds the Funtronix table that maps each vendor sport to a protocol factory, filled by adding
 * the entries of MainMapRegistrations.VendorCodes through the AddRange helper.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Funtronix.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Funtronix
{
	internal static class FuntronixMapRegistrations
    {
		internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
		   .AddRange( MainMapRegistrations.VendorCodes );
	}
}
