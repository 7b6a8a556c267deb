using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Nevco.Main;
using Zalvimex.Core.Decoders.PIC55AA.Nevco;
using DecoderCode = Zalvimex.Core.Entities.VendorSport;

// ReSharper disable once CheckNamespace

namespace Zalvimex.Core.Decoders.PIC55AA.Nevco
{

    // ReSharper disable once UnusedMember.Global
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once ClassNeverInstantiated.Global
    internal static class NevcoDecoderMapRegistrations
    {
        /// <summary>
        /// Maps each vendor-sport code to a factory that builds a fresh Nevco protocol around the
        /// decoder for that sport. Every lookup calls the factory, so each caller gets its own
        /// protocol and decoder instance and no decoder state is shared. Code44 and Code751 both
        /// build a HockeyDecoder, so they decode the same way. A code that is not listed here has
        /// no Nevco protocol.
        /// </summary>
        internal static readonly Dictionary<DecoderCode, Func<IProtocol>>
            ProtocolMapRegistrations =
                new Dictionary<DecoderCode, Func<IProtocol>>
                {
                    {
                        DecoderCode.Code40, () => new PIC55AANevcoProtocol(new BaseBallDecoder())
                    },
                    {
                        DecoderCode.Code41, () => new PIC55AANevcoProtocol(new FootBallDecoder())
                    },
                    {
                        DecoderCode.Code42, () => new PIC55AANevcoProtocol(new BasketballDecoder())
                    },
                    {
                        DecoderCode.Code70, () => new PIC55AANevcoProtocol(new Basketball2745Decoder())
                    },
                    {
                        DecoderCode.Code44, () => new PIC55AANevcoProtocol(new HockeyDecoder())
                    },
                    {
                        DecoderCode.Code751, () => new PIC55AANevcoProtocol(new HockeyDecoder())
                    },
                    {
                        DecoderCode.Code45, () => new PIC55AANevcoProtocol(new SoccerDecoder())
                    },
                    {
                        DecoderCode.Code46, () => new PIC55AANevcoProtocol(new VolleyballDecoder())
                    },
                    {
                        DecoderCode.Code47, () => new PIC55AANevcoProtocol(new Football827Decoder())
                    },
                    {
                        DecoderCode.Code48, () => new PIC55AANevcoProtocol(new WrestlingDecoder())
                    },
                    {
                        DecoderCode.Code49, () => new PIC55AANevcoProtocol(new FootballMPC7Decoder())
                    },
                    {
                        DecoderCode.Code69, () => new PIC55AANevcoProtocol(new Soccer761Decoder())
                    },
                    {
                        DecoderCode.Code169, () => new PIC55AANevcoProtocol(new SimpleBaseBall925Decoder())
                    },
                    {
                        DecoderCode.Code170, () => new PIC55AANevcoProtocol(new SimpleBaseBallMPC7Decoder())
                    },
                    {
                        DecoderCode.Code171, () => new PIC55AANevcoProtocol(new BasketBallMPC7Decoder())
                    },
                    {
                        DecoderCode.Code172, () => new PIC55AANevcoProtocol(new VolleyballMPC7Decoder())
                    },
                    {
                        DecoderCode.Code173, () => new PIC55AANevcoProtocol(new FootballMPC7Code1Decoder())
                    },
                    {
                        DecoderCode.Code175, () => new PIC55AANevcoProtocol(new SoccerMPCXDecoder())
                    },
                    {
                        DecoderCode.Code176, () => new PIC55AANevcoProtocol(new BasketBallMPC7Code1Decoder())
                    },
                    {
                        DecoderCode.Code177, () => new PIC55AANevcoProtocol(new LacrosseMPC7Decoder())
                    },
                    {
                        DecoderCode.Code185, () => new PIC55AANevcoProtocol(new SimpleBaseBall673Decoder())
                    },
                    {
                        DecoderCode.Code186, () => new PIC55AANevcoProtocol(new HandheldBaseBall673Decoder())
                    },
                    {
                        DecoderCode.Code750, () => new PIC55AANevcoProtocol(new BaseballMPCXCode706Decoder())
                    },
                };

    }
}
