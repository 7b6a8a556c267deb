/*
 * Common base for the Stramatel hockey decoders. It fixes the event id of the shared
 * HockeyLacrosse object and adds horn and shot clock setters, while each subclass's Decode does
 * the packet dispatch.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    /// <summary>
    /// BaseHockey decode the data for BaseHockey
    /// </summary>
    /// <seealso cref="Zalvimex.Core.Decoders.Stramatel.Main.BaseDecoder&lt;Zalvimex.Core.Decoders.Contracts.HockeyLacrosse&gt;" />
    /// <seealso cref="Zalvimex.Core.Decoders.Utilities.IDecoder" />
    internal abstract class HockeyBaseDecoder : BaseDecoder<HockeyLacrosse>, IDecoder
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HockeyBaseDecoder"/> class.
        /// </summary>
        protected HockeyBaseDecoder()
        {
            // This runs after the BaseDecoder constructor has created _sport, so the event id is
            // set once here rather than on every Decode.
            _sport.EventId = EventType.Hockey;
        }
        #endregion

        #region Methods

        #region Public methods

        /// <summary>
        /// Decodes the specified packet.
        /// </summary>
        /// <param name="packet">The packet.</param>
        /// <returns></returns>
        public abstract Sport Decode(byte[] packet);

       

        #endregion

        #region Protected methods

        protected void SetHorn(byte[] packet)
        {
            // Byte 19 equal to 49 sounds the horn as 'H'; any other value clears it.
            _sport.Horn = packet[19] == 49 ? 'H' : ' ';
        }

        protected void SetShotclocks(byte[] packet)
        {
            //24sclocks
            if ((packet[49] & 0x40) == 0x40)
            {
                // Same two layouts as the basketball shot clock, chosen by bit 0x40 of byte 49,
                // but written to ShotClockTens and ShotClockOnes. Blanks become '0', and the
                // branch without the bit leaves the tenths as they were.
                var tensOfSecondsAs12S = Ascii(packet[48]);
                var tensOfSecondAs12S = Bcd(packet[49]);

                _sport.ShotClockTens = '0';
                _sport.ShotClockOnes  = char.IsWhiteSpace(tensOfSecondsAs12S) ? '0' : tensOfSecondsAs12S;
                _sport.ShotClockTenthsSecond  = char.IsWhiteSpace(tensOfSecondAs12S) ? '0' : tensOfSecondAs12S;
            }
            else // 14s clocks
            {
                var tensOfSsecondsAs14s = Ascii(packet[48]);
                var secondsAs14s = Ascii(packet[49]);

                _sport.ShotClockTens  = char.IsWhiteSpace(tensOfSsecondsAs14s) ? '0' : tensOfSsecondsAs14s;
                _sport.ShotClockOnes  = char.IsWhiteSpace(secondsAs14s) ? '0' : secondsAs14s;
            }
        }
        #endregion

        #endregion

       
    }
}
