/*
 * Registers the single PannoneScore vendor code, whose factory builds a new Protocol around a new
 * Autodetect. The sport decoder is then chosen from each packet rather than by the code.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.PannoneScore.Main;
using DecoderCode = Zalvimex.Core.Entities.VendorSport;

namespace Zalvimex.Core.Decoders.PannoneScore
{
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once ClassNeverInstantiated.Global
    internal static class PannoneScoreMapRegistrations
    {
        internal static readonly Dictionary<DecoderCode, Func<IProtocol>> VendorCodes =
            new Dictionary<DecoderCode, Func<IProtocol>>
            {
                {
                    DecoderCode.PannoneScore_Autodetect, () => new Protocol(new Autodetect())
                }
            };
    }
}
