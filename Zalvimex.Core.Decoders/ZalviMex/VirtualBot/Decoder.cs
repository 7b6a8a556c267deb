/*
 * Picks a sport decoder for virtual bot data from the sport id at the start of the first packet,
 * then hands every packet to that decoder. The choice is cached for the life of the instance.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.ZalviMex.Main;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.VirtualBot
{
    internal class Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Stays null until a packet with a known sport id arrives; once set, later packets go to
        /// it even if their id differs.
        /// </summary>
        private IDecoder? _decoder;

        public Sport Decode(byte[] packet)
        {
            var sbData = Util.Bytes2Chars(packet);

            _decoder ??= GetDecoder(sbData);

            return _decoder.Decode(packet);
        }

        /// <summary>
        /// Factories rather than instances, so each Decoder gets its own sport decoder; baseball
        /// and softball share one class, as do hockey and lacrosse, told apart by the EventType
        /// passed in.
        /// </summary>
        private static readonly Dictionary<EventType, Func<IDecoder>> VirtualBotDecoders = new()
        {
            {EventType.Baseball, () => new BaseballSoftballDecoder(EventType.Baseball)},
            {EventType.Football, () => new FootballDecoder()},
            {EventType.Basketball, () => new BasketballDecoder()},
            {EventType.Softball, () => new BaseballSoftballDecoder(EventType.Softball)},
            {EventType.Hockey, () => new HockeyLacrosseDecoder(EventType.Hockey)},
            {EventType.Lacrosse, () => new HockeyLacrosseDecoder(EventType.Lacrosse)},
            {EventType.Soccer, () => new SoccerDecoder()},
            {EventType.WaterPolo, () => new WaterPoloDecoder()},
            {EventType.Tennis, () => new TennisDecoder()},
            {EventType.Volleyball, () => new VolleyballDecoder()},
            {EventType.Wrestling, () => new WrestlingDecoder()},
            {EventType.Swimming, () => new SwimmingDecoder()},
        };

        private static IDecoder GetDecoder(char[] sbData)
        {
            // The text taken by Util.Concat(sbData, 0, 1) is parsed to an int and cast to
            // EventType; an id with no entry throws, _decoder stays null and the next packet tries
            // again.
            var mySport = Util.StringToInt(Util.Concat(sbData, 0, 1));

            if (VirtualBotDecoders.TryGetValue((EventType) mySport, out var decode))
            {
                return decode();
            }

            throw new NotImplementedException($"sport with id {mySport} not in enumeration");
        }
    }
}
