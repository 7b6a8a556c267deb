/*
 * Maps a soccer packet onto one reused Soccer object. There is no packet-type check, so every call
 * overwrites the clock, scores, shots and period from fixed bytes, one digit per byte. The highest
 * index read is 33, so arrays shorter than 34 bytes throw.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The soccer decoder.
    /// </summary>
    public class SoccerDecoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoccerDecoder"/> class.
        /// </summary>
        public SoccerDecoder()
        {
            _sport = new Soccer();
        }

        #region IDecoder Members

        /// <summary>
        /// The decode.
        /// </summary>
        /// <param name="packet">
        /// The packet.
        /// </param>
        /// <returns>
        /// The <see cref="Sport "/>.
        /// </returns>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Soccer;

            // The clock is always minutes:seconds with tenths fixed at 0, its digits taken from
            // bytes 17, 19, 21 and 23.
            _sport.ClockMode = ':';
            _sport.ClockMinutesTens = Bcd(packet[17], 0);
            _sport.ClockMinutesOnes = Bcd(packet[19], 0);
            _sport.ClockSecondTens = Bcd(packet[21], 0);
            _sport.ClockSecondOnes = Bcd(packet[23], 0);
            _sport.ClockTenthsSecond = '0';

            // Scores and shots pair Bcd for the tens digit with BcdZeroBlank for the ones digit.
            _sport.HomeScoreTens = Bcd(packet[15], 0);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[13], 0);
            _sport.GuestScoreTens = Bcd(packet[33], 0);
            _sport.GuestScoreOnes = BcdZeroBlank(packet[31], 0);

            _sport.HomeShotTens = Bcd(packet[5], 0);
            _sport.HomeShotOnes = BcdZeroBlank(packet[3], 0);
            _sport.GuestShotTens = Bcd(packet[11], 0);
            _sport.GuestShotOnes = BcdZeroBlank(packet[9], 0);

            // Byte 27 supplies the period.
            _sport.Period = Bcd(packet[27], 0);
            return _sport;
        }

        #endregion
    }
}
