/*
 * Maps each Fairplay Proline vendor sport to a factory that builds a Protocol framer around that
 * sport's decoder. Each call of a factory creates a new Protocol and a new decoder, so each result
 * has its own SportType state rather than sharing one.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Fairplay.Proline;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	internal static class ProlineMapRegistrations
	{
		/// <summary>
		/// Vendor sports absent from this map have no Proline factory here.
		/// </summary>
		internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
		{
			{ VendorSport.FairplayProline_Football, () => new Protocol(new FootballDecoder())},
			{ VendorSport.FairplayProline_Soccer, () => new Protocol(new SoccerDecoder())},
			{ VendorSport.FairplayProline_Lacrosse, () => new Protocol(new LacrosseDecoder())},
			{ VendorSport.FairplayProline_Hockey, () => new Protocol(new HockeyDecoder())},
			{ VendorSport.FairplayProline_Baseball, () => new Protocol(new BaseballDecoder())},
			{ VendorSport.FairplayProline_Basketball, () => new Protocol(new BasketballDecoder())},
			{ VendorSport.FairplayProline_Volleyball, () => new Protocol(new VolleyballDecoder())}
		};
	}
}
