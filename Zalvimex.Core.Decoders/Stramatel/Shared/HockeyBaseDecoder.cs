/*
 * Base class for Stramatel hockey decoders. It fixes the event type once at construction and
 * provides horn and shot-clock parsers, leaving Decode to each subclass.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Shared
{
    internal abstract class HockeyBaseDecoder : BaseDecoder<HockeyLacrosse>, IDecoder
    {
        #region Design

        protected HockeyBaseDecoder()
        {
            _sport.EventId = EventType.Hockey;
        }

        #endregion

        #region Implementation

        public abstract Zalvimex.Core.Decoders.Contracts.Sport Decode(byte[] packet);

        protected void SetHorn(byte[] packet)
        {
            // Byte 19 equal to 0x31 sets the horn to 'H'; anything else clears it.
            _sport.Horn = packet[19] == 0x31 ? 'H' : ' ';
        }

        protected void SetShotclocks(byte[] packet)
        {
            // This uses the same bit-0x40 switch as the basketball shot clock. The difference is
            // that the whole-seconds branch leaves ShotClockTenthsSecond untouched, so it keeps
            // the last tenths value written.
            if ((packet[49] & 0x40) == 0x40)
            {

                var tensHundreds = Ascii(packet[48]);
                var tenthsSecond = Bcd(packet[49]);
                _sport.ShotClockTens = '0';
                _sport.ShotClockOnes = char.IsWhiteSpace(tensHundreds) ? '0' : tensHundreds;
                _sport.ShotClockTenthsSecond = char.IsWhiteSpace(tenthsSecond) ? '0' : tenthsSecond;
            }
            else
            {
                var secTens = Ascii(packet[48]);
                var secOnes = Ascii(packet[49]);
                _sport.ShotClockTens = char.IsWhiteSpace(secTens) ? '0' : secTens;
                _sport.ShotClockOnes = char.IsWhiteSpace(secOnes) ? '0' : secOnes;
            }
        }

        #endregion
    }
}
