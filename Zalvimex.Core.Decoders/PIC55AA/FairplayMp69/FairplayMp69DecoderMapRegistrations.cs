/*
 * Maps the four Fairplay MP69 vendor-sport codes to factories, each returning a new
 * PIC55AAFairplayMp69Protocol around a new sport decoder from Fairplay.Mp69.
 */
using System;
using System.Collections.Generic;
using DecoderCode = Zalvimex.Core.Entities.VendorSport;
using Zalvimex.Core.Decoders.Fairplay.Mp69;

namespace Zalvimex.Core.Decoders.PIC55AA.FairplayMp69
{
    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once ClassNeverInstantiated.Global
    internal static class FairplayMp69DecoderMapRegistrations
    {
        /// <summary>
        /// Code0 and Code42 both build a BasketballDecoder, so at this level they frame and decode
        /// alike and differ only in their key. Each call still gets its own instance. A repeated
        /// key would make the initializer throw on first use of the class.
        /// </summary>
        internal static readonly Dictionary<DecoderCode, Func<IProtocol>>
                ProtocolMapRegistrations =
                    new Dictionary<DecoderCode, Func<IProtocol>>
                    {
                        {
                            DecoderCode.PIC55AA_FairplayMP69_Basketball_Code0, () => new PIC55AAFairplayMp69Protocol(new BasketballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_FairplayMP69_Basketball_Code42, () => new PIC55AAFairplayMp69Protocol(new BasketballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_FairplayMP69_Baseball, () => new PIC55AAFairplayMp69Protocol(new BaseballDecoder())
                        },
                        {
                            DecoderCode.PIC55AA_FairplayMP69_Football, () => new PIC55AAFairplayMp69Protocol(new FootballDecoder())
                        }
                    };
    }
}
