/*
 * Decodes a framed Uno packet, whose bytes are read one per display character through Ascii, into
 * one Basketball object that is kept and returned on every call. The packet starts with the 248
 * byte and ends with the 13 byte, as UnoProtocol frames it. Index 24 is read, so a packet needs at
 * least 25 bytes; a shorter one throws, and UnoProtocol counts that as a packet error.
 */
namespace Zalvimex.Core.Decoders.Uno.Main
{
    using Zalvimex.Core.Decoders.Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    ///     decoding UNO packets
    /// </summary>
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        ///     The sport object
        /// </summary>
        private readonly Basketball _sport;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BasketballDecoder" /> class.
        /// </summary>
        public BasketballDecoder()
        {
            this._sport = new Basketball();
        }

        /// <summary>
        ///     Decode uno package
        /// </summary>
        /// <param name="packet">The framed packet.</param>
        /// <returns>sport object</returns>
        public Sport Decode(byte[] packet)
        {
            this._sport.EventId = EventType.Basketball;
            // A byte value of 49 at index 19 selects the seconds-and-tenths layout. Minutes are
            // forced to "00", and bytes 4 to 6 become seconds and tenths. With bytes 4 to 7
            // holding '1','2','3','4', this mode shows 12.3 and ignores byte 7, while the other
            // mode shows 12:34 with tenths set to '0'.
            if (packet[19] == 49)
            {
                this._sport.ClockMode = '.';
                this._sport.ClockMinutesTens = '0';
                this._sport.ClockMinutesOnes = '0';
                this._sport.ClockSecondTens = Ascii(packet[4]);
                this._sport.ClockSecondOnes = Ascii(packet[5]);
                this._sport.ClockTenthsSecond = Ascii(packet[6]);
            }
            else
            {
                this._sport.ClockMode = ':';
                this._sport.ClockMinutesTens = Ascii(packet[4]);
                this._sport.ClockMinutesOnes = Ascii(packet[5]);
                this._sport.ClockSecondTens = Ascii(packet[6]);
                this._sport.ClockSecondOnes = Ascii(packet[7]);
                this._sport.ClockTenthsSecond = '0';
            }

            // The shot clock is read from bytes 23 and 24 only when byte 22 is 49. Otherwise it
            // shows "00".
            if (packet[22] == 49)
            {
                this._sport.ShotClockSecondTens = Ascii(packet[23]);
                this._sport.ShotClockSecondOnes = Ascii(packet[24]);
            }
            else
            {
                this._sport.ShotClockSecondTens = '0';
                this._sport.ShotClockSecondOnes = '0';
            }

            this._sport.Period = Ascii(packet[14]);
            // Scores are three single-digit bytes each: home at 8 to 10 and guest at 11 to 13.
            this._sport.HomeScoreHundreds = Ascii(packet[8]);
            this._sport.HomeScoreTens = Ascii(packet[9]);
            this._sport.HomeScoreOnes = Ascii(packet[10]);
            this._sport.GuestScoreHundreds = Ascii(packet[11]);
            this._sport.GuestScoreTens = Ascii(packet[12]);
            this._sport.GuestScoreOnes = Ascii(packet[13]);
            // Fouls have a single digit each, so the tens digit is always blank.
            this._sport.HomeFoulTens = ' ';
            this._sport.HomeFoulOnes = Ascii(packet[15]);
            this._sport.GuestFoulTens = ' ';
            this._sport.GuestFoulOnes = Ascii(packet[16]);
            this._sport.HomeTimeouts = Ascii(packet[17]);
            this._sport.GuestTimeouts = Ascii(packet[18]);
            return this._sport;
        }
    }
}
