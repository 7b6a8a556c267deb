/*
 * Copies bytes 1 to 24 of a framed Uno packet into one Generic object that is kept and returned on
 * every call. Each byte becomes one character through Ascii, at the same positions the Uno
 * basketball decoder uses for clock, scores, period, fouls and timeouts. Byte 0 is not read; after
 * UnoProtocol framing it is the 248 start byte. A packet shorter than 25 bytes throws when index
 * 24 is read.
 */
namespace Zalvimex.Core.Decoders.Uno.Main
{
    using Zalvimex.Core.Decoders.Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    /// Decodes Uno generic packets
    /// </summary>
    internal class GenericDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// the sport object 
        /// </summary>
        private readonly Generic _sport;

        /// <summary>
        ///     Initializes a new instance of the <see cref="GenericDecoder" /> class.
        /// </summary>
        public GenericDecoder()
        {
            this._sport = new Generic();
        }

        /// <summary>
        /// Decode uno package
        /// </summary>
        /// <param name="packet">The framed packet.</param>
        /// <returns>sport object</returns>
        public Sport Decode(byte[] packet)
        {
            this._sport.EventId = EventType.Generic;
            this._sport.TOTimerMinutesOnes = Ascii(packet[1]);
            this._sport.TOTimerSecondsTens = Ascii(packet[2]);
            this._sport.TOTimerSecondsOnes = Ascii(packet[3]);
            // The four clock digits are copied as received in both clock modes. Unlike the
            // basketball decoder, nothing is moved or zero-filled here.
            this._sport.ClockDigit1 = Ascii(packet[4]);
            this._sport.ClockDigit2 = Ascii(packet[5]);
            this._sport.ClockDigit3 = Ascii(packet[6]);
            this._sport.ClockDigit4 = Ascii(packet[7]);
            this._sport.HomeHundreds = Ascii(packet[8]);
            this._sport.HomeTens = Ascii(packet[9]);
            this._sport.HomeOnes = Ascii(packet[10]);
            this._sport.GuestHundreds = Ascii(packet[11]);
            this._sport.GuestTens = Ascii(packet[12]);
            this._sport.GuestOnes = Ascii(packet[13]);
            this._sport.Period = Ascii(packet[14]);
            this._sport.HomeFouls = Ascii(packet[15]);
            this._sport.GuestFouls = Ascii(packet[16]);
            this._sport.HomeNumberOfTO = Ascii(packet[17]);
            this._sport.GuestNumberOfTO = Ascii(packet[18]);
            // Bytes 19 to 22 are flags. Exactly 49 gives '.', 'R', 'R' and '1' in turn, and any
            // other value gives ':', 'S', 'S' and '0'.
            if (packet[19] == 49)
            {
                this._sport.ClockMode = '.';
            }
            else
            {
                this._sport.ClockMode = ':';
            }

            if (packet[20] == 49)
            {
                this._sport.InternalClockStatus = 'R';
            }
            else
            {
                this._sport.InternalClockStatus = 'S';
            }

            if (packet[21] == 49)
            {
                this._sport.PlayClockStatusInternal = 'R';
            }
            else
            {
                this._sport.PlayClockStatusInternal = 'S';
            }

            char runningPlayClock = '0';
            if (packet[22] == 49)
            {
                runningPlayClock = '1';
            }

            this._sport.PlayClockDisplay = runningPlayClock;
            // The play clock digits are always taken from bytes 23 and 24, even when the display
            // flag above is '0'.
            this._sport.PlayClock = new string(new[] { Ascii(packet[23]), Ascii(packet[24]) });
            return this._sport;
        }
    }
}
