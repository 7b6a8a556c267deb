/*
 * Maps each AllSportCG vendor sport to a factory that wraps that sport's decoder in a new
 * Protocol. Each entry is a lambda, so every call builds a fresh Protocol and decoder. Those
 * instances are not shared, which matters because each decoder overwrites and returns one sport
 * object that it holds. The FENRENEX basketball variant has its own decoder because its byte
 * offsets differ from standard basketball.
 */
using System.Collections.Generic;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    internal static class AllSportCGMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, System.Func<IProtocol>> ProtocolMapRegistrations =
            new()
            {
                { VendorSport.DaktronicsAllSportsCG_Football, () => new Protocol(new FootBallDecoder()) },
                { VendorSport.DaktronicsAllSportsCG_Basketball, () => new Protocol(new BasketBallDecoder()) },
                { VendorSport.DaktronicsAllSportsCG_Hockey, () => new Protocol(new HockeyDecoder()) },
                { VendorSport.DaktronicsAllSportsCG_Volleyball, () => new Protocol(new VolleyBallDecoder()) },
                { VendorSport.DaktronicsAllSportsCG_Baseball, () => new Protocol(new BaseBallDecoder()) },
                {
                    VendorSport.DaktronicsAllSportsCG_BasketballFENRENEX,
                    () => new Protocol(new BasketBallFENRENEXDecoder())
                }
            };
    }
}
