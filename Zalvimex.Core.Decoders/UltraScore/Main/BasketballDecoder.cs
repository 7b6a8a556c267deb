/*
 * Decodes framed UltraScore basketball packets into one Basketball object that is kept and
 * returned on every call. The byte at index 2 picks the message type: 1 for clocks, scores and
 * fouls, 2 for home players and 3 for guest players. Each type updates only its own fields, so the
 * object shows the latest state of every type. Byte values are turned into display characters by
 * the Dec and Bcd helpers inherited from DecoderCommon.
 */
namespace Zalvimex.Core.Decoders.UltraScore.Main
{
    using Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    ///     Decodes UltraScoreBasketball Packets
    /// </summary>
    public class BasketballDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        /// <summary>
        ///     Initializes a new instance of the <see cref="BasketballDecoder" /> class.
        /// </summary>
        public BasketballDecoder()
        {
            this._sport = new Basketball();
        }

        /// <summary>
        ///     Decode function. Identifies packages by the 3rd byte
        /// </summary>
        /// <param name="packet">The data.</param>
        /// <returns>sport object</returns>
        public Sport Decode(byte[] packet)
        {
            this._sport.EventId = EventType.Basketball;
            // Any other type value changes nothing but the event id, and the previous state is
            // returned. The switch reads index 2, so a packet shorter than three bytes throws.
            switch (packet[2])
            {
                case 1:
                    this.SetGeneralData(packet);
                    break;
                case 2:
                    this.SetHomeTeamData(packet);
                    break;
                case 3:
                    this.SetGuestTeamData(packet);
                    break;
            }

            return this._sport;
        }

        /// <summary>Sets the home team data.</summary>
        /// <param name="data">The data.</param>
        private void SetHomeTeamData(byte[] data)
        {
            // Players take three bytes each from index 7: number, points, fouls. Player n starts
            // at 7 + 3 × (n − 1), so player 2 uses bytes 10, 11 and 12. Number and points come
            // from two Dec calls on the same byte, one with 1 and one without, joined into a
            // two-character string. Fouls come from a single Dec call.
            this._sport.HomePlayer1 = string.Format("{0}{1}", Dec(data[7], 1), Dec(data[7]));
            this._sport.HomePlayer1Points = string.Format("{0}{1}", Dec(data[8], 1), Dec(data[8]));
            this._sport.HomePlayer1FoulNumber = Dec(data[9]);
            this._sport.HomePlayer2 = string.Format("{0}{1}", Dec(data[10], 1), Dec(data[10]));
            this._sport.HomePlayer2Points = string.Format("{0}{1}", Dec(data[11], 1), Dec(data[11]));
            this._sport.HomePlayer2FoulNumber = Dec(data[12]);
            this._sport.HomePlayer3 = string.Format("{0}{1}", Dec(data[13], 1), Dec(data[13]));
            this._sport.HomePlayer3Points = string.Format("{0}{1}", Dec(data[14], 1), Dec(data[14]));
            this._sport.HomePlayer3FoulNumber = Dec(data[15]);
            this._sport.HomePlayer4 = string.Format("{0}{1}", Dec(data[16], 1), Dec(data[16]));
            this._sport.HomePlayer4Points = string.Format("{0}{1}", Dec(data[17], 1), Dec(data[17]));
            this._sport.HomePlayer4FoulNumber = Dec(data[18]);
            this._sport.HomePlayer5 = string.Format("{0}{1}", Dec(data[19], 1), Dec(data[19]));
            this._sport.HomePlayer5Points = string.Format("{0}{1}", Dec(data[20], 1), Dec(data[20]));
            this._sport.HomePlayer5FoulNumber = Dec(data[21]);
            // This group reads bytes 22 to 24 and writes the same player 5 fields set just above,
            // so those fields end up holding these values.
            this._sport.HomePlayer5 = string.Format("{0}{1}", Dec(data[22], 1), Dec(data[22]));
            this._sport.HomePlayer5Points = string.Format("{0}{1}", Dec(data[23], 1), Dec(data[23]));
            this._sport.HomePlayer5FoulNumber = Dec(data[24]);
        }

        /// <summary>Sets the guest team data.</summary>
        /// <param name="data">The data.</param>
        private void SetGuestTeamData(byte[] data)
        {
            // Uses the same byte layout as the home team message, with three bytes per player from
            // index 7.
            this._sport.GuestPlayer1 = string.Format("{0}{1}", Dec(data[7], 1), Dec(data[7]));
            this._sport.GuestPlayer1Points = string.Format("{0}{1}", Dec(data[8], 1), Dec(data[8]));
            this._sport.GuestPlayer1FoulNumber = Dec(data[9]);
            this._sport.GuestPlayer2 = string.Format("{0}{1}", Dec(data[10], 1), Dec(data[10]));
            this._sport.GuestPlayer2Points = string.Format("{0}{1}", Dec(data[11], 1), Dec(data[11]));
            this._sport.GuestPlayer2FoulNumber = Dec(data[12]);
            this._sport.GuestPlayer3 = string.Format("{0}{1}", Dec(data[13], 1), Dec(data[13]));
            this._sport.GuestPlayer3Points = string.Format("{0}{1}", Dec(data[14], 1), Dec(data[14]));
            this._sport.GuestPlayer3FoulNumber = Dec(data[15]);
            this._sport.GuestPlayer4 = string.Format("{0}{1}", Dec(data[16], 1), Dec(data[16]));
            this._sport.GuestPlayer4Points = string.Format("{0}{1}", Dec(data[17], 1), Dec(data[17]));
            this._sport.GuestPlayer4FoulNumber = Dec(data[18]);
            this._sport.GuestPlayer5 = string.Format("{0}{1}", Dec(data[19], 1), Dec(data[19]));
            this._sport.GuestPlayer5Points = string.Format("{0}{1}", Dec(data[20], 1), Dec(data[20]));
            this._sport.GuestPlayer5FoulNumber = Dec(data[21]);
            this._sport.GuestPlayer5 = string.Format("{0}{1}", Dec(data[22], 1), Dec(data[22]));
            this._sport.GuestPlayer5Points = string.Format("{0}{1}", Dec(data[23], 1), Dec(data[23]));
            this._sport.GuestPlayer5FoulNumber = Dec(data[24]);
        }

        /// <summary>Sets the time data.</summary>
        /// <param name="data">The data.</param>
        private void SetGeneralData(byte[] data)
        {
            // Period comes from Bcd rather than Dec, unlike every other field in this message.
            this._sport.Period = Bcd(data[6]);

            // Only 0x11 and 0x12 set the status. Any other value leaves the status from the
            // previous message.
            if (data[7] == 0x11)
            {
                this._sport.InternalClockStatus = 'R';
            }
            else if (data[7] == 0x12)
            {
                this._sport.InternalClockStatus = 'S';
            }

            // 0xFF in any of the minutes, seconds or tenths bytes blanks all five game clock
            // digits instead of decoding part of the clock.
            if (data[8] != 0xFF && data[9] != 0xFF && data[10] != 0xFF)
            {
                this._sport.ClockMinutesTens = Dec(data[8], 1);
                this._sport.ClockMinutesOnes = Dec(data[8]);
                this._sport.ClockSecondTens = Dec(data[9], 1);
                this._sport.ClockSecondOnes = Dec(data[9]);
                this._sport.ClockTenthsSecond = Dec(data[10]);
            }
            else
            {
                this._sport.ClockMinutesTens = ' ';
                this._sport.ClockMinutesOnes = ' ';
                this._sport.ClockSecondTens = ' ';
                this._sport.ClockSecondOnes = ' ';
                this._sport.ClockTenthsSecond = ' ';
            }

            // The shot clock gets the same treatment: 0xFF in either byte blanks all three digits.
            if (data[11] != 0xFF && data[12] != 0xFF)
            {
                this._sport.ShotClockSecondTens = Dec(data[11], 1);
                this._sport.ShotClockSecondOnes = Dec(data[11]);
                this._sport.ShotClockTenthsSecond = Dec(data[12]);
            }
            else
            {
                this._sport.ShotClockSecondTens = ' ';
                this._sport.ShotClockSecondOnes = ' ';
                this._sport.ShotClockTenthsSecond = ' ';
            }

            // The timeout clock has only seconds, from byte 13. Bytes 14 and 15 are not read.
            if (data[13] != 0xFF)
            {
                this._sport.TimeoutClockSecondTens = Dec(data[13], 1);
                this._sport.TimeoutClockSecondOnes = Dec(data[13]);
            }
            else
            {
                this._sport.TimeoutClockSecondTens = ' ';
                this._sport.TimeoutClockSecondOnes = ' ';
            }

            // Each score fills only tens and ones from one byte, so the hundreds digit is always
            // blank.
            this._sport.HomeScoreHundreds = ' ';
            this._sport.HomeScoreTens = Dec(data[16], 1);
            this._sport.HomeScoreOnes = Dec(data[16]);

            this._sport.GuestScoreHundreds = ' ';
            this._sport.GuestScoreTens = Dec(data[17], 1);
            this._sport.GuestScoreOnes = Dec(data[17]);

            this._sport.HomeFoulTens = Dec(data[18], 1);
            this._sport.HomeFoulOnes = Dec(data[18]);
            this._sport.GuestFoulTens = Dec(data[19], 1);
            this._sport.GuestFoulOnes = Dec(data[19]);

            // Timeouts are a single digit each, taken with the one-argument Dec.
            this._sport.HomeTimeouts = Dec(data[20]);
            this._sport.GuestTimeouts = Dec(data[21]);

            // Possession
            this._sport.HomePossession = data[22] == 1 ? '<' : ' ';
            // Only a value of exactly 1 shows the arrow; any other value blanks the indicator.
            this._sport.GuestPossession = data[23] == 1 ? '>' : ' ';
        }
    }
}
