/*
 * Builds the lookup from VendorSport code to a factory for the PIC55AA protocol handlers. It
 * starts with one entry of its own and then appends the entries registered by three vendor groups.
 */
using System.Collections.Generic;
using Zalvimex.Core.Entities;
using Zalvimex.Core.Decoders.Utilities;
using System;
using Zalvimex.Core.Decoders.PIC55AA.Nevco;
using Zalvimex.Core.Decoders.PIC55AA.FairplayMp70;
using Zalvimex.Core.Decoders.PIC55AA.FairplayMp69;
using Zalvimex.Core.Decoders.PIC55AA.Daktronics4000;
using Zalvimex.Core.Decoders.Fairplay.Main;

namespace Zalvimex.Core.Decoders.PIC55AA
{
    internal static class Pic55AaMapRegistrations
    {
        /// <summary>
        /// Values are factories, so each invocation builds a new protocol and decoder pair rather
        /// than handing out a shared instance.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes = new Dictionary<VendorSport, Func<IProtocol>>()
            {
                // fairplay mp70 main
                {VendorSport.PIC55AA_FairplayMP70_AutoDetect, () => new PIC55AAFairplayMp70Protocol(new Autodetect())},
            }
            .AddRange(NevcoDecoderMapRegistrations.ProtocolMapRegistrations)
            .AddRange(FairplayMp69DecoderMapRegistrations.ProtocolMapRegistrations)
            .AddRange(Daktronics4000DecoderMapRegistrations.ProtocolMapRegistrations);
    }
}
