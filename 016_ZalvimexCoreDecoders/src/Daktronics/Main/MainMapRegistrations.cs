using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Daktronics.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal static class MainMapRegistrations
    {
        /// <summary>
        /// Each entry is a factory, so every lookup builds a new ProtocolV3 with its own decoder
        /// and state. Hockey/Lacrosse and Baseball/Softball share one decoder class each and differ
        /// only by the EventType passed in.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            {VendorSport.Baseball, () => new ProtocolV3(new BaseballSoftballDecoder(EventType.Baseball))},
            {VendorSport.Softball, () => new ProtocolV3(new BaseballSoftballDecoder(EventType.Softball))},
            {VendorSport.Football, () => new ProtocolV3(new FootballDecoder())},
            {VendorSport.Football6103, () => new ProtocolV3(new Football6103Decoder())},
            {VendorSport.Basketball5500, () => new ProtocolV3(new Basketball5500Decoder())},
            {VendorSport.Softball402, () => new ProtocolV3(new BaseballPitchSpeedDecoder())},
            {VendorSport.Softball404, () => new ProtocolV3(new BaseballPitchClockDecoder())},
            {VendorSport.Basketball, () => new ProtocolV3(new BasketballDecoder())},
            {VendorSport.Swimming, () => new ProtocolV3(new SwimmingDecoder())},
            {VendorSport.Hockey, () => new ProtocolV3(new HockeyLacrosse5000Decoder(EventType.Hockey))},
            {VendorSport.Lacrosse, () => new ProtocolV3(new HockeyLacrosse5000Decoder(EventType.Lacrosse))},
            {VendorSport.Wrestling, () => new ProtocolV3(new Wrestling3000Decoder())},
            {VendorSport.Soccer, () => new ProtocolV3(new SoccerDecoder())},
            {VendorSport.Volleyball, () => new ProtocolV3(new VolleyballDecoder())},
            {VendorSport.Baseball1600, () => new ProtocolV3(new Baseball1600Decoder())},
            {VendorSport.Rodeo, () => new ProtocolV3(new Rodeo2000Decoder())},
            {VendorSport.Volleyball5500, () => new ProtocolV3(new Volleyball5500Decoder()) },
            {VendorSport.Football3000, () => new ProtocolV3(new Football3000Decoder())},
            {VendorSport.Football6100JVCPractice, () => new ProtocolV3(new JvcPracticeFootballDecoder())},
            {VendorSport.Football1600, () => new ProtocolV3(new Football1600Decoder())},
            {VendorSport.Basketball9122, () => new ProtocolV3(new Basketball9122Decoder())},
            {VendorSport.Baseball5601, () => new ProtocolV3(new Baseball5601Decoder())},
            {VendorSport.Timer8601, () => new ProtocolV3(new Timer8601Decoder())},
            {VendorSport.Hockey4103, () => new ProtocolV3(new HockeyLacrosse4103Decoder(EventType.Hockey))},
            {VendorSport.Lacrosse4103, () => new ProtocolV3(new HockeyLacrosse4103Decoder(EventType.Lacrosse))},
            {VendorSport.Waterpolo, () => new ProtocolV3(new Waterpolo2000Decoder())},
            {VendorSport.Hockey9405, () => new ProtocolV3(new Hockey9405Decoder())},
            {VendorSport.Autodetect, () => new ProtocolV3(new Autodetect())},
        };
    }
}
