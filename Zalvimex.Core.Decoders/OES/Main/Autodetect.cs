/*
 * Picks a sport decoder from the length of each incoming packet and forwards every packet to
 * whichever decoder is current. The length table pairs a byte count with a decoder factory and a
 * vendor sport code. When a packet's length maps to a code different from the current one, the new
 * code is published on AutodetectCode, the old decoder is disposed and a fresh one is built.
 * Packets of an unmapped length, and empty packets, keep using the last chosen decoder.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.OES.Main
{

    public class Autodetect : DecoderCommon, IAutodetectDecoder
    {
        private IDecoder _selectedDecoder;

        /// <summary>
        /// Keys are packet lengths in bytes, not sport codes, and each must be unique because the
        /// collection initializer throws on a repeated key. Example: a 48-byte packet creates a
        /// BaseballLongFormat85Decoder, and a later 52-byte packet replaces it with a
        /// BaseballISC85XDecoder.
        /// </summary>
        private readonly Dictionary<int, Tuple<Func<IDecoder>, VendorSport>> _autoDetectDecoderMapRegistrations = new Dictionary<int, Tuple<Func<IDecoder>, VendorSport>>
        {

            {21, Tuple.Create(new Func<IDecoder>(() => new FootballWirelessDecoder()), VendorSport.OES_FootballWireless)},
            {23, Tuple.Create(new Func<IDecoder>(() => new BasketBallDecoder()), VendorSport.OES_Basketball)},
            {25, Tuple.Create(new Func<IDecoder>(() => new FootBallDecoder()), VendorSport.OES_Football)},
            {31, Tuple.Create(new Func<IDecoder>(() => new VolleyballDecoder()), VendorSport.OES_Volleyball)},
            {32, Tuple.Create(new Func<IDecoder>(() => new SoccerProDecoder()), VendorSport.OES_SoccerPro)},
            {36, Tuple.Create(new Func<IDecoder>(() => new ShortHockeyStandardDecoder()), VendorSport.OES_ShortHockeyStandard)},
            {44, Tuple.Create(new Func<IDecoder>(() => new HockeyStandardDecoder()), VendorSport.OES_HockeyStandard)},
            {45, Tuple.Create(new Func<IDecoder>(() => new HockeyProDecoder()), VendorSport.OES_HockeyPro)},
            {47, Tuple.Create(new Func<IDecoder>(() => new LacrosseDecoder()), VendorSport.OES_Lacrosse)},
            {48, Tuple.Create(new Func<IDecoder>(() => new BaseballLongFormat85Decoder()), VendorSport.OES_BaseballLongFormat85)},
            {52, Tuple.Create(new Func<IDecoder>(() => new BaseballISC85XDecoder()), VendorSport.OES_BaseballISC85X)},
            {72, Tuple.Create(new Func<IDecoder>(() => new BaseBall9000Decoder()), VendorSport.OES_Baseball9000)}

        };
        /// <summary>
        /// Holds the current decoder's vendor sport as an int. Each detected code is compared
        /// against it to decide whether a switch is needed.
        /// </summary>
        private int _selectedVendorSport;

        public Sport Decode(byte[] packet)
        {
            // A repeat of the same length, or another length mapped to the same vendor sport,
            // keeps the current decoder and whatever state it holds; only a change of sport
            // rebuilds it.
            if ((packet.Length != 0) && _autoDetectDecoderMapRegistrations.TryGetValue(packet.Length, out var selectedDecoderHandler) && (_selectedVendorSport != (int)selectedDecoderHandler.Item2))
            {
                _selectedVendorSport = (int)selectedDecoderHandler.Item2;
                // Subscribers hear the new code before the old decoder is disposed and the new one
                // is created.
                AutodetectCode.OnNext(_selectedVendorSport);
                _selectedDecoder?.Dispose();
                _selectedDecoder = selectedDecoderHandler.Item1();
            }
            // Until some packet has a mapped length, no decoder exists and this returns null
            // instead of throwing.
            return _selectedDecoder?.Decode(packet);
        }

        public ISubject<int> AutodetectCode { get; set; } = new Subject<int>();
    }
}
