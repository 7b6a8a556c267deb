/*
 * Picks a per-sport decoder from the first byte of each frame and passes the frame to it. Decode
 * looks that byte up in FairPlayCodes. When the sport differs from the current one and has a
 * factory in _sportDecoder, it records the sport, publishes its numeric value on AutodetectCode,
 * disposes the old decoder and builds a new one. The selected sport and decoder persist across
 * calls, so a stream that repeats one code keeps one decoder instance and its accumulated state.
 * Frames whose code is not in the table still go to whatever decoder is current.
 */
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Timers;
using Timer = System.Timers.Timer;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Autodetect : DecoderCommon, IAutodetectDecoder, IDecoder, IDisposable
    {
        #region public
        /// <summary>
        /// Maps the leading frame byte to a sport variant. AutodetectProtocol also accepts a frame
        /// only if its first byte is a key here, so a code added here affects both framing and
        /// decoder selection.
        /// </summary>
        public static readonly Dictionary<byte, Entities.VendorSport> FairPlayCodes = new Dictionary<byte, Entities.VendorSport>() {
            {0x00, Entities.VendorSport.Fairplay_Basketball_Code0},
            {0x01, Entities.VendorSport.Fairplay_Basketball_Code1},
            {0x02, Entities.VendorSport.Fairplay_Basketball_Code2},
            {0x04, Entities.VendorSport.Fairplay_Basketball_Code4},
            {0x05, Entities.VendorSport.Fairplay_Basketball_Code5},
            {0x06, Entities.VendorSport.Fairplay_Basketball_Code6},
            {0x09, Entities.VendorSport.Fairplay_Basketball_Code9},
            {0x0A, Entities.VendorSport.Fairplay_Basketball_Code10},
            {0x0B, Entities.VendorSport.Fairplay_Basketball_Code11},
            {0x0C, Entities.VendorSport.Fairplay_Basketball_Code12},
            {0x1E, Entities.VendorSport.Fairplay_Baseball_Code30},
            {0x1F, Entities.VendorSport.Fairplay_Baseball_Code31}, //BASEBALL soutside 95+ = .73 AVG
            {0x20, Entities.VendorSport.Fairplay_Baseball_Code32},
            {0x21, Entities.VendorSport.Fairplay_Baseball_Code33},
            {0x22, Entities.VendorSport.Fairplay_BaseballSoftball_Code34},
            {0x23, Entities.VendorSport.Fairplay_BaseballSoftball_Code35},
            {0x17, Entities.VendorSport.Fairplay_Football_Code23},
            {0x18, Entities.VendorSport.Fairplay_Football_Code24},
            {0x19, Entities.VendorSport.Fairplay_Football_Code25},
            {0x1A, Entities.VendorSport.Fairplay_Football_Code26},
            {0x1B, Entities.VendorSport.Fairplay_Football_Code27},
            {0x15, Entities.VendorSport.Fairplay_Lacrosse},
            {0x0E, Entities.VendorSport.Fairplay_Hockey_Code14},
            {0x16, Entities.VendorSport.Fairplay_Soccer_Code22},
            {0x24, Entities.VendorSport.Fairplay_Soccer_Code36},
        };

        /// <summary>
        /// Emits the int value of the newly selected VendorSport once per decoder change. Repeated
        /// frames with the same code emit nothing.
        /// </summary>
        public ISubject<int> AutodetectCode { get; set; } = new Subject<int>();

        /// <summary>
        /// Holds factories rather than instances, so each switch builds a fresh decoder with empty
        /// sport state. Several codes share a class: 0x17, 0x18, 0x19, 0x1A and 0x1B all build
        /// FootballDecoder. Moving between two of them still replaces the instance, because
        /// selection compares VendorSport values, not decoder types.
        /// </summary>
        private readonly Dictionary<Entities.VendorSport, Func<IDecoder>> _sportDecoder = new Dictionary<Entities.VendorSport, Func<IDecoder>> {
            {Entities.VendorSport.Fairplay_Football_Code24, () => new FootballDecoder()},                       //0x18
            {Entities.VendorSport.Fairplay_Baseball_Code31, () => new BaseballSoftball31Decoder()},   //0x1F, Baseball Outside 89 >= .74
            {Entities.VendorSport.Fairplay_Softball_Code31, () => new BaseballSoftball31Decoder()},
            {Entities.VendorSport.Fairplay_Basketball_Code5, () => new BasketballCode5Code6Decoder()},    //0x05
            {Entities.VendorSport.Fairplay_Lacrosse, () => new LacrosseDecoder()},                       //0x15
            {Entities.VendorSport.Fairplay_Soccer_Code22, () => new Soccer22Decoder()},                         //0x16
            {Entities.VendorSport.Fairplay_BaseballSoftball_Code34, () => new BaseballSoftball34Decoder()},   //0x22
            {Entities.VendorSport.Fairplay_BaseballSoftball_Code35, () => new BaseballSoftball35Decoder()},   //0x23
            {Entities.VendorSport.Fairplay_Basketball_Code1, () => new BasketballDecoder()},                   //0x01
            {Entities.VendorSport.Fairplay_Basketball_Code9, () => new BasketballDecoder()},                  //0x09
            {Entities.VendorSport.Fairplay_Basketball_Code4, () => new Basketball4Decoder()},                 //0x04
            {Entities.VendorSport.Fairplay_Basketball_Code6, () => new BasketballCode5Code6Decoder()},    //0x06
            {Entities.VendorSport.Fairplay_Football_Code23, () => new FootballDecoder()},                    //0x17
            {Entities.VendorSport.Fairplay_Basketball_Code10, () => new BasketballDecoder()},                 //0x0A
            {Entities.VendorSport.Fairplay_Basketball_Code12, () => new BasketballDecoder()},                  //0x0C
            {Entities.VendorSport.Fairplay_Basketball_Code2, () => new BasketballDecoder()},                  //0x02
            {Entities.VendorSport.Fairplay_Baseball_Code33, () => new BaseballSoftball33Decoder()},   //0x21, Mode 21 baseball Varsity
            {Entities.VendorSport.Fairplay_Baseball_Code32, () => new BaseballSoftball32Decoder()},   //0x20, - 46 of 50 passed = .97 AVG, most received = 1.32
            {Entities.VendorSport.Fairplay_Soccer_Code36, () => new Soccer36Decoder()},                        //0x24
            {Entities.VendorSport.Fairplay_Hockey_Code14, () => new Hockey14Decoder()},                         //0x0E
            {Entities.VendorSport.Fairplay_Basketball_Code0, () => new Basketball0Decoder()},             //0x00 BASKETBALL Varsity 234-245  
            {Entities.VendorSport.Fairplay_Basketball_Code11, () => new BasketballDecoder()},           //0x0B // The Doc said err on the side of caution, sending it back as the original basketball decoder.  Review many times to find the best match in the future
            {Entities.VendorSport.Fairplay_Football_Code25, () => new FootballDecoder()},                      //0x19 Mode 19 is an exact duplicate of Mode 17, but the DECODE software program did not decode this mode at all.
            {Entities.VendorSport.Fairplay_Football_Code26, () => new FootballDecoder()},                      //0x1A  Mode 26 is an exact duplicate of 17, the decode program does convert the digital data into analog(active)
            {Entities.VendorSport.Fairplay_Football_Code27, () => new FootballDecoder()},                      //0x1B
            {Entities.VendorSport.Fairplay_Baseball_Code30, () => new BaseballSoftball30Decoder()},   //0x1E
        };

        #endregion //public

        public Autodetect()
        {

        }

        #region private
        /// <summary>
        /// Null until a code with a factory is selected. It is owned here and disposed on
        /// replacement or in Dispose.
        /// </summary>
        private IDecoder _selectedDecoder;
        /// <summary>
        /// Compared with each frame's sport so the decoder is rebuilt only when the sport changes.
        /// </summary>
        private Entities.VendorSport _selectedVendorSport;

        /// <summary>
        /// Expects the sport code in packet[0]. Example: with Football_Code24 selected, a frame
        /// starting 0x18 reuses the football decoder. A following frame starting 0x05 emits the
        /// Basketball_Code5 value, disposes the football decoder and is decoded by a new
        /// BasketballCode5Code6Decoder.
        /// </summary>
        public Contracts.Sport Decode(byte[] packet)
        {
            if (FairPlayCodes.TryGetValue(packet[0], out var vendorSport))
            {
                // A sport without a factory leaves the current sport and decoder untouched.
                if (_selectedVendorSport != vendorSport && _sportDecoder.TryGetValue(vendorSport, out var createDecoder))
                {
                    _selectedVendorSport = vendorSport;

                    // Subscribers are notified before the old decoder is disposed, so during
                    // OnNext _selectedDecoder still refers to the previous decoder.
                    AutodetectCode.OnNext((int) _selectedVendorSport);
                    
                    _selectedDecoder?.Dispose();
                    _selectedDecoder = createDecoder(); // has to be at the end    
                }
            }
            
            // Returns null while no decoder has been selected yet.
            return _selectedDecoder?.Decode(packet);
        }

        /// <summary>
        /// Disposes the currently owned decoder before the base cleanup. Decoders replaced in
        /// Decode were already disposed there.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _selectedDecoder?.Dispose();

            base.Dispose(disposing);
        }

        #endregion //private
    }
}
