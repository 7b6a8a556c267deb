/*
 * Registers one Hamilton Digital vendor sport, hockey. Its factory builds a new
 * HamiltonDigitalProtocol wrapping a new HockeyDecoder on each call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.HamiltonDigital.Main;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.HamiltonDigital
{
	internal static class HamiltonDigitalMapRegistrations
    {
		internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
		{
			{ VendorSport.HamiltonDigital_Hockey, () => new HamiltonDigitalProtocol(new HockeyDecoder()) },
		};
	}
}
