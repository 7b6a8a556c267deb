namespace Zalvimex.Core.Decoders.Tissot.Main
{
    using Zalvimex.Core.Decoders.Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    ///     Decodes Tissot Basketball Packets
    /// </summary>
    public class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        ///     tissot Basketball class
        /// </summary>
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            this._sport = new Basketball();
        }

        /// <summary>
        ///     Decode the data sent by Tissot
        /// </summary>
        /// <param name="packet">Packet Received</param>
        /// <returns>Sport Object with game data</returns>
        public Sport Decode(byte[] packet)
        {
            this._sport.EventId = EventType.Basketball;
            // Tissot messages are told apart only by their length. Any length other than 14 or 15
            // is ignored without an error.
            switch (packet.Length)
            {
                // Possible Tissot messages
                case 14: // with multiple configure options could be either 14 or 15 wide
                    this.SetData14(packet);
                    break;
                case 15:
                    this.SetData15(packet);
                    break;
            }

            return this._sport;
        }

        // Flash Tissot message - 14 wide
        private void SetData14(byte[] data)
        {
            // The 14-byte message updates only the run state and possession, and leaves the clock
            // and scores as they were.
            this._sport.InternalClockStatus = Ascii(data[9]);
            this._sport.HomePossession = Ascii(data[10]);
            this._sport.GuestPossession = Ascii(data[11]);
        }

        // Configure Tissot message - 15 wide
        private void SetData15(byte[] data)
        {
            // The 15-byte message carries the clock, scores, fouls and timeouts at fixed offsets.
            this._sport.ClockHours = Ascii(data[0]);
            this._sport.ClockMinutesTens = ' ';
            this._sport.ClockMinutesOnes = Ascii(data[1]);
            this._sport.ClockSecondTens = ' ';
            this._sport.ClockSecondOnes = Ascii(data[2]);

            // The score hundreds digits are always blank, because only two digits per team are
            // read.
            this._sport.HomeScoreHundreds = ' ';
            this._sport.HomeScoreTens = Ascii(data[3]);
            this._sport.HomeScoreOnes = Ascii(data[4]);

            this._sport.HomeFoulTens = ' ';
            this._sport.HomeFoulOnes = Ascii(data[7]);
            this._sport.HomeTimeouts = Ascii(data[6]);
            this._sport.GuestScoreHundreds = ' ';
            this._sport.GuestScoreTens = Ascii(data[9]);
            this._sport.GuestScoreOnes = Ascii(data[10]);

            this._sport.GuestFoulTens = ' ';
            this._sport.GuestFoulOnes = Ascii(data[13]);
            this._sport.GuestTimeouts = Ascii(data[12]);
        }
    }
}
