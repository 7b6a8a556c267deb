/*
 * Picks a scoreboard decoder from the packets themselves and forwards every packet to it. Decode
 * reads a four-character code from packets whose first byte is 254 and looks it up in _dakCodes.
 * When the resulting VendorSport differs from the current one and has a factory in
 * _autoDetectDecoderMapRegistrations, it announces the numeric VendorSport on AutodetectCode,
 * disposes the previous decoder and creates a new one. Packets without a recognised code leave the
 * current decoder in place, and until a first code is seen Decode returns null. The selected
 * decoder is owned here and disposed on each switch and on Dispose.
 */
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Daktronics.Model4000;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System;
using System.Collections.Generic;
using System.Text;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Autodetect : DecoderCommon, IAutodetectDecoder
    {
        /// <summary>
        /// Emits the VendorSport value, cast to int, each time Decode switches decoder; repeated
        /// packets carrying the same code emit nothing.
        /// </summary>
        public ISubject<int> AutodetectCode { get; set; } = new Subject<int>();

        /// <summary>
        /// Holds factories rather than instances, so each switch builds a fresh decoder. One class
        /// serves two sports where an EventType argument tells them apart. Every VendorSport that
        /// _dakCodes can yield has an entry here.
        /// </summary>
        private readonly Dictionary<VendorSport, Func<IDecoder>> _autoDetectDecoderMapRegistrations =
            new Dictionary<VendorSport, Func<IDecoder>>()
            {
                { VendorSport.Daktronics_Baseball, () => new BaseballSoftballDecoder(EventType.Baseball) },
                { VendorSport.Daktronics_Softball, () => new BaseballSoftballDecoder(EventType.Softball) },
                { VendorSport.Daktronics_Football, () => new FootballDecoder() },
                { VendorSport.Daktronics_Basketball5500, () => new Basketball5500Decoder() },
                { VendorSport.Daktronics_BaseBall_Pitch_Speed, () => new BaseballPitchSpeedDecoder() },
                { VendorSport.Daktronics_Basketball, () => new BasketballDecoder() },
                { VendorSport.Daktronics_Swimming, () => new SwimmingDecoder() },
                { VendorSport.Daktronics_Hockey5000, () => new HockeyLacrosse5000Decoder(EventType.Hockey) },
                { VendorSport.Daktronics_Lacrosse5000, () => new HockeyLacrosse5000Decoder(EventType.Lacrosse) },
                { VendorSport.Daktronics_Wrestling3000, () => new Wrestling3000Decoder() },
                { VendorSport.Daktronics_Soccer, () => new SoccerDecoder() },
                { VendorSport.Daktronics_Volleyball, () => new VolleyballDecoder() },
                { VendorSport.Daktronics_Baseball1600, () => new Baseball1600Decoder() },
                { VendorSport.Daktronics_Rodeo2000, () => new Rodeo2000Decoder() },
                { VendorSport.Daktronics_Volleyball5500, () => new Volleyball5500Decoder() },
                { VendorSport.Daktronics_Football3000, () => new Football3000Decoder() },
                { VendorSport.Daktronics_JvcPracticeFootball, () => new JvcPracticeFootballDecoder() },
                { VendorSport.Daktronics_Football1600, () => new Football1600Decoder() },
                { VendorSport.Daktronics_Basketball9122, () => new Basketball9122Decoder()},
                { VendorSport.Daktronics_Baseball5601, () => new Baseball5601Decoder()},
                { VendorSport.Daktronics_Timer8601, () => new Timer8601Decoder()},
                { VendorSport.Daktronics_Hockey5000Code4103, () => new HockeyLacrosse4103Decoder(EventType.Hockey) },
                { VendorSport.Daktronics_Lacrosse5000Code4103, () => new HockeyLacrosse4103Decoder(EventType.Lacrosse) },
            };

        /// <summary>
        /// Keys are the four characters taken from packet bytes 5 to 8. Several codes lead to the
        /// same sport, and a code not listed yields 0, which Decode treats as no change.
        /// </summary>
        private readonly Dictionary<string, VendorSport> _dakCodes = new Dictionary<string, VendorSport>()
        {
            { "1101", VendorSport.Daktronics_Basketball },
            { "1103", VendorSport.Daktronics_Basketball },
            { "6601", VendorSport.Daktronics_Football },
            { "4401", VendorSport.Daktronics_Hockey5000 },
            { "4402", VendorSport.Daktronics_Hockey5000 },
            { "2101", VendorSport.Daktronics_Volleyball },
            { "5501", VendorSport.Daktronics_Baseball },
            { "7701", VendorSport.Daktronics_Soccer },
            { "0003", VendorSport.Daktronics_Baseball1600 },
            { "3101", VendorSport.Daktronics_Wrestling3000 },
            { "3102", VendorSport.Daktronics_Wrestling3000 }
        };

        /// <summary>
        /// Starts at 0, the same value used for "no code", so the first recognised code counts as a
        /// change.
        /// </summary>
        private VendorSport _selectedVendorSport;

        private IDecoder _selectedDecoder;

        public Sport Decode(byte[] packet)
        {
            var selectedVendorSport = (VendorSport) GetVendorSportIdFromPacket(packet);
            // The inequality check keeps the current decoder, and whatever state it holds, when
            // the same code arrives again; 0 and unregistered values are ignored.
            if (selectedVendorSport != 0 && selectedVendorSport != _selectedVendorSport &&
                _autoDetectDecoderMapRegistrations.TryGetValue(selectedVendorSport, out Func<IDecoder> selectedParser))
            {
                _selectedVendorSport = selectedVendorSport;

                // Subscribers are notified before the old decoder is disposed and the new one is
                // created.
                AutodetectCode.OnNext((int) selectedVendorSport);
                _selectedDecoder?.Dispose();
                _selectedDecoder = selectedParser();
            }

            // Null until a first recognised code has selected a decoder; otherwise the whole
            // packet, header bytes included, goes to that decoder.
            return _selectedDecoder?.Decode(packet);
        }

        private int GetVendorSportIdFromPacket(byte[] packet)
        {
            var vendorSportId = 0;
            // Only packets starting with 254 are read for a code, and such a packet must have at
            // least nine bytes for the reads of bytes 5 to 8.
            if (packet[0] == 254)
            {
                var dakCode = new StringBuilder();
                for (var index = 0; index < 4; index++)
                {
                    // Each byte becomes one char, so bytes 0x31 0x31 0x30 0x31 give "1101", which
                    // maps to Daktronics_Basketball.
                    dakCode.Append((char)packet[index + 5]);
                }

                vendorSportId = DakCodeToSBType(dakCode.ToString());
            }

            return vendorSportId;
        }

        private int DakCodeToSBType(string code)
        {
            if (!_dakCodes.TryGetValue(code, out VendorSport vendorSportId))
            {
                return 0;
            }

            return (int) vendorSportId;
        }

        /// <summary>
        /// The active decoder is owned by this instance, so it is disposed before the base cleanup
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _selectedDecoder?.Dispose();
            base.Dispose( disposing);
        }
    }
}
