namespace Zalvimex.Core.Decoders.Trackman
{
	using System;
	using System.Collections.Generic;
	using Zalvimex.Core.Entities;
	using Zalvimex.Core.Decoders.Trackman.Main;

	/// <summary>
	/// Trackman Map
	/// </summary>
	internal static class TrackmanMapRegistrations
	{
		/// <summary>
		/// Trackman Vendor Sports
		/// </summary>
		internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
		{
			{VendorSport.Trackman_BaseballPitchSpeed, () => new Protocol(new BaseballDecoder())}
		};
	}
}
