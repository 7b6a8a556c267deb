/*
 * Picks the sport decoder from byte 61 of each packet and forwards decoding to it. When that byte
 * changes to a code in the map, it publishes the code on AutodetectCode, disposes the previous
 * decoder and creates the new one. Unknown codes keep whatever decoder is current.
 */
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace Zalvimex.Core.Decoders.PannoneScore.Main
{
    internal class Autodetect : DecoderCommon, IAutodetectDecoder
    {
        private IDecoder _selectedDecoder =  null;

        /// <summary>
        /// Starts at -1, which no byte can equal, so the first registered code always triggers a
        /// selection.
        /// </summary>
        private int _selectedVendorSport = -1;

        #region map structure

        // ReSharper disable once CoVariantArrayConversion
        private static readonly Dictionary<int, Func<IDecoder>> AutoDetectDecoderMapRegistrations =
            new Dictionary<int, Func<IDecoder>>
            {
                { 0, () => new BasketballDecoder() }
            };
        #endregion
        
        #region interface members

        #region public Decoders.Contracts.Sport Decode(byte[] packet)

        public Contracts.Sport Decode(byte[] packet)
        {
            // A packet shorter than 62 bytes makes this index throw.
            var packetCode = packet[61];

            if (_selectedVendorSport != packetCode &&
                AutoDetectDecoderMapRegistrations.TryGetValue(packetCode, out var selectedAutodetect))
            {
                _selectedVendorSport = packetCode;
                AutodetectCode.OnNext(packetCode);
                _selectedDecoder?.Dispose();
                _selectedDecoder = selectedAutodetect();
            }
            
            // This is null until a registered code has arrived, and only code 0 is in the map.
            return _selectedDecoder?.Decode(packet);

        }
        #endregion

        #region public ISubject<int> AutodetectCode { get; set; } = new Subject<int>()

        public ISubject<int> AutodetectCode { get; set; } = new Subject<int>();
        #endregion
          
        #region protected override void Dispose(bool disposing)

        protected override void Dispose(bool disposing)
        {
            _selectedDecoder?.Dispose();
            base.Dispose(disposing);

        }
        #endregion


        #endregion
    }
}
