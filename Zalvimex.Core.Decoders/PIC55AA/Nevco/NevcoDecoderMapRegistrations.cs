/*
 * Maps each of the 23 Nevco vendor-sport codes to a factory that returns a new
 * PIC55AANevcoProtocol wrapping a new sport decoder. All of them share the 0x55 0xAA framing with
 * code byte 183 and differ only in how the payload is decoded. Because every call builds new
 * objects, two lookups of the same code return separate protocol and decoder instances.
 */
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
        /// PannoneScore.Main is not imported here, so BasketballDecoder is not the class of that
        /// name in that namespace. Hockey and HockeyMPC7 are the only keys sharing a decoder type,
        /// and each call still builds its own instance. SimpleBaseball_Code673 and
        /// HandheldBaseball_Code673 share a number in their keys but use different decoders. Since
        /// the initializer calls Add for each pair, a repeated code throws when the class is first
        /// initialized.
        /// </summary>
        internal static readonly Dictionary<DecoderCode, Func<IProtocol>>
            ProtocolMapRegistrations =
                new Dictionary<DecoderCode, Func<IProtocol>>
                {
                    {
                        DecoderCode.PIC55AA_Nevco_Baseball, () => new PIC55AANevcoProtocol(new BaseBallDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Football, () => new PIC55AANevcoProtocol(new FootBallDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Basketball, () => new PIC55AANevcoProtocol(new BasketballDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Basketball_2745, () => new PIC55AANevcoProtocol(new Basketball2745Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Hockey, () => new PIC55AANevcoProtocol(new HockeyDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_HockeyMPC7, () => new PIC55AANevcoProtocol(new HockeyDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Soccer, () => new PIC55AANevcoProtocol(new SoccerDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Volleyball, () => new PIC55AANevcoProtocol(new VolleyballDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Football_Code827, () => new PIC55AANevcoProtocol(new Football827Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Wrestling, () => new PIC55AANevcoProtocol(new WrestlingDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_FootballMPC7, () => new PIC55AANevcoProtocol(new FootballMPC7Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Soccer_Code761, () => new PIC55AANevcoProtocol(new Soccer761Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_SimpleBaseball_Code925, () => new PIC55AANevcoProtocol(new SimpleBaseBall925Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_SimpleBaseballMPC7, () => new PIC55AANevcoProtocol(new SimpleBaseBallMPC7Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_BasketballMPC7, () => new PIC55AANevcoProtocol(new BasketBallMPC7Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_VolleyballMPC7, () => new PIC55AANevcoProtocol(new VolleyballMPC7Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_FootballMPC7_Code1, () => new PIC55AANevcoProtocol(new FootballMPC7Code1Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_SoccerMPCX, () => new PIC55AANevcoProtocol(new SoccerMPCXDecoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_BasketballMPC7_Code1, () => new PIC55AANevcoProtocol(new BasketBallMPC7Code1Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_LacrosseMPC7, () => new PIC55AANevcoProtocol(new LacrosseMPC7Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_SimpleBaseball_Code673, () => new PIC55AANevcoProtocol(new SimpleBaseBall673Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_HandheldBaseball_Code673, () => new PIC55AANevcoProtocol(new HandheldBaseBall673Decoder())
                    },
                    {
                        DecoderCode.PIC55AA_Nevco_Baseball_MPCX_Code706, () => new PIC55AANevcoProtocol(new BaseballMPCXCode706Decoder())
                    },
                };

    }
}
