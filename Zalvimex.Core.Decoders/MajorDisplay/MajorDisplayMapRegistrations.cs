/*
 * Maps the Major Display baseball key to a factory that builds a protocol around a baseball
 * decoder.
 */
namespace Zalvimex.Core.Decoders.MajorDisplay
{
    using System;
    using System.Collections.Generic;
    using Zalvimex.Core.Entities;

    /// <summary>
    /// Each call to a factory builds a new protocol and decoder that are not shared.
    /// </summary>
    internal static class MajorDisplayMapRegistrations
    {
        // Sport specific packet decoders
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>
        {
            { VendorSport.MajorDisplay_Baseball, () => new Main.MajorDisplayProtocol(new Main.BaseballDecoder()) }
        };
    }
}
