using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    internal static class AllSportCGMapRegistrations
    {
        /// <summary>
        /// Each entry is a factory, so every lookup builds a new Protocol around a new decoder and
        /// no decoder state is shared between sessions.
        /// </summary>
        internal static readonly Dictionary<VendorSport, System.Func<IProtocol>> ProtocolMapRegistrations =
            new()
            {
                { VendorSport.Daktronics_AllSportCG_FootBall, () => new Protocol(new FootBallDecoder()) },
                { VendorSport.Daktronics_AllSportCG_BasketBall, () => new Protocol(new BasketBallDecoder()) },
                { VendorSport.Daktronics_AllSportCG_icehockeyLAX, () => new Protocol(new HockeyDecoder()) },
                { VendorSport.Daktronics_AllSportCG_VolleyBall, () => new Protocol(new VolleyBallDecoder()) },
                { VendorSport.Daktronics_AllSportCG_BaseBall, () => new Protocol(new BaseBallDecoder()) },
                {
                    VendorSport.Daktronics_AllSportCG_BasketBall_FENRENEXSpeedScorer,
                    () => new Protocol(new BasketBallFENRENEXDecoder())
                }
            };
    }
}
