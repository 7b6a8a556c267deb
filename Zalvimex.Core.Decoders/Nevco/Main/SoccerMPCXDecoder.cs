/*
 * Decodes a soccer packet into one reused Soccer object. Unlike SoccerDecoder, each two-digit
 * value is packed into one byte and read for both digits. There is no packet-type check, so every
 * call overwrites all these fields.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The soccer mpcx decoder.
    /// </summary>
    public class SoccerMPCXDecoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="SoccerMPCXDecoder"/> class.
        /// </summary>
        public SoccerMPCXDecoder()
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

            _sport.ClockMode = ':';
            // Byte 26 holds minutes and byte 24 holds seconds, the same bytes the lacrosse MPC7
            // decoder uses for minutes:seconds. Here there is no tenths layout.
            _sport.ClockMinutesTens = Bcd(packet[26], 0);
            _sport.ClockMinutesOnes = Bcd(packet[26], 1);
            _sport.ClockSecondTens = Bcd(packet[24], 0);
            _sport.ClockSecondOnes = Bcd(packet[24], 1);
            _sport.ClockTenthsSecond = '0';

            _sport.HomeScoreTens = Bcd(packet[8], 0);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[8], 1);
            _sport.GuestScoreTens = Bcd(packet[6], 0);
            _sport.GuestScoreOnes = BcdZeroBlank(packet[6], 1);

            // Home shots are in byte 4 and guest shots in byte 33.
            _sport.HomeShotTens = Bcd(packet[4], 0);
            _sport.HomeShotOnes = BcdZeroBlank(packet[4], 1);
            _sport.GuestShotTens = Bcd(packet[33], 0);
            _sport.GuestShotOnes = BcdZeroBlank(packet[33], 1);

            // The period is only the second digit of byte 10.
            _sport.Period = Bcd(packet[10], 1);
            return _sport;
        }

        #endregion
    }
}
