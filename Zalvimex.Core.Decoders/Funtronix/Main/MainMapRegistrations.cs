/*
 * Maps the Funtronix autodetect vendor code to a factory that builds a protocol wrapping an
 * autodetect decoder.
 */
using System;
using Zalvimex.Core.Entities;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Funtronix.Main
{
	internal static class MainMapRegistrations
	{
		/// <summary>
		/// Each call of the factory builds a new protocol and decoder, so separate calls get
		/// separate instances.
		/// </summary>
		internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            { VendorSport.Funtronix_Autodetect, () => new Protocol(new Autodetect()) },
        };
	}
}
