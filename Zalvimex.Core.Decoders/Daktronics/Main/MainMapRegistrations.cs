/*
 * Maps each Daktronics vendor sport to a factory that wraps that sport's decoder in a ProtocolV3.
 * Most entries bind one fixed decoder. The Daktronics_Autodetect entry instead wraps an Autodetect
 * decoder, which reads the controller code from each packet and switches between sport decoders
 * from its own smaller map. Sports such as Waterpolo2000, FootballCode6103, Hockey5000Code9405 and
 * Baseball_Pitch_Clock are registered here but not in that map, so Autodetect never switches to
 * them.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Daktronics.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    /// <summary>
    /// The field is readonly, but only the reference is fixed: the Dictionary itself can still have
    /// entries added, replaced or removed. Any such change affects every later lookup in the
    /// process.
    /// </summary>
    internal static class MainMapRegistrations
    {
        /// <summary>
        /// Each entry is a factory, so every lookup builds a new ProtocolV3 with its own decoder
        /// and state. Hockey/Lacrosse and Baseball/Softball share one decoder class each and differ
        /// only by the EventType passed in.
        /// </summary>
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> ProtocolMapRegistrations = new Dictionary<VendorSport, Func<IProtocol>>()
        {
            {VendorSport.Daktronics_Baseball, () => new ProtocolV3(new BaseballSoftballDecoder(EventType.Baseball))},
            {VendorSport.Daktronics_Softball, () => new ProtocolV3(new BaseballSoftballDecoder(EventType.Softball))},
            {VendorSport.Daktronics_Football, () => new ProtocolV3(new FootballDecoder())},
            {VendorSport.Daktronics_FootballCode6103, () => new ProtocolV3(new Football6103Decoder())},
            {VendorSport.Daktronics_Basketball5500, () => new ProtocolV3(new Basketball5500Decoder())},
            {VendorSport.Daktronics_BaseBall_Pitch_Speed, () => new ProtocolV3(new BaseballPitchSpeedDecoder())},
            {VendorSport.Daktronics_Baseball_Pitch_Clock, () => new ProtocolV3(new BaseballPitchClockDecoder())},
            {VendorSport.Daktronics_Basketball, () => new ProtocolV3(new BasketballDecoder())},
            {VendorSport.Daktronics_Swimming, () => new ProtocolV3(new SwimmingDecoder())},
            {VendorSport.Daktronics_Hockey5000, () => new ProtocolV3(new HockeyLacrosse5000Decoder(EventType.Hockey))},
            {VendorSport.Daktronics_Lacrosse5000, () => new ProtocolV3(new HockeyLacrosse5000Decoder(EventType.Lacrosse))},
            {VendorSport.Daktronics_Wrestling3000, () => new ProtocolV3(new Wrestling3000Decoder())},
            {VendorSport.Daktronics_Soccer, () => new ProtocolV3(new SoccerDecoder())},
            {VendorSport.Daktronics_Volleyball, () => new ProtocolV3(new VolleyballDecoder())},
            {VendorSport.Daktronics_Baseball1600, () => new ProtocolV3(new Baseball1600Decoder())},
            {VendorSport.Daktronics_Rodeo2000, () => new ProtocolV3(new Rodeo2000Decoder())},
            {VendorSport.Daktronics_Volleyball5500, () => new ProtocolV3(new Volleyball5500Decoder()) },
            {VendorSport.Daktronics_Football3000, () => new ProtocolV3(new Football3000Decoder())},
            {VendorSport.Daktronics_JvcPracticeFootball, () => new ProtocolV3(new JvcPracticeFootballDecoder())},
            {VendorSport.Daktronics_Football1600, () => new ProtocolV3(new Football1600Decoder())},
            {VendorSport.Daktronics_Basketball9122, () => new ProtocolV3(new Basketball9122Decoder())},
            {VendorSport.Daktronics_Baseball5601, () => new ProtocolV3(new Baseball5601Decoder())},
            {VendorSport.Daktronics_Timer8601, () => new ProtocolV3(new Timer8601Decoder())},
            {VendorSport.Daktronics_Hockey5000Code4103, () => new ProtocolV3(new HockeyLacrosse4103Decoder(EventType.Hockey))},
            {VendorSport.Daktronics_Lacrosse5000Code4103, () => new ProtocolV3(new HockeyLacrosse4103Decoder(EventType.Lacrosse))},
            {VendorSport.Daktronics_Waterpolo2000, () => new ProtocolV3(new Waterpolo2000Decoder())},
            {VendorSport.Daktronics_Hockey5000Code9405, () => new ProtocolV3(new Hockey9405Decoder())},
            {VendorSport.Daktronics_Autodetect, () => new ProtocolV3(new Autodetect())},
        };
    }
}
