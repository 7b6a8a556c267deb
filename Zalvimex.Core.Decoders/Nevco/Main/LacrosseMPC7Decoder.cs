/*
 * Turns a lacrosse scoreboard packet into display characters in one HockeyLacrosse object. Decode
 * fills fields only when byte 34 is 0x70; any other value leaves everything but EventId as it was.
 * The same object is reused by every call and returned each time, so earlier results change as
 * later packets arrive. Each two-digit value is the two digits of a single byte, read with Bcd
 * using 0 for tens and 1 for ones.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Utilities;

    /// <summary>
    /// The lacrosse mpc7 decoder.
    /// </summary>
    public class LacrosseMPC7Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and never replaced, so fields a packet does not set keep their last values.
        /// </summary>
        private readonly HockeyLacrosse _sport;

        /// <summary>
        /// Initializes a new instance of the <see cref="LacrosseMPC7Decoder"/> class.
        /// </summary>
        public LacrosseMPC7Decoder()
        {
            _sport = new HockeyLacrosse();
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
            _sport.EventId = EventType.Lacrosse;

            // Arrays shorter than 35 bytes throw IndexOutOfRangeException here before any field is
            // written.
            if (packet[34] == 0x70)
            {
                /**************BEGIN LACROSSE CLOCK****************/
                if (Bcd(packet[24], 1) != ' ')
                {
                    // A non-blank ones digit in byte 24 selects minutes:seconds, so digits 1,2 in
                    // byte 26 and 3,4 in byte 24 show 12:34.
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Bcd(packet[26], 0);
                    _sport.ClockMinutesOnes = Bcd(packet[26], 1);
                    _sport.ClockSecondTens = Bcd(packet[24], 0);
                    _sport.ClockSecondOnes = Bcd(packet[24], 1);
                    _sport.ClockTenthsSecond = '0';
                }
                else
                {
                    // When that digit is blank, the same bytes are read another way: byte 26 gives
                    // seconds and byte 24's first digit gives tenths, so 4,5 and 7 show 00.45.7 in
                    // '.' mode.
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = Bcd(packet[26], 0);
                    _sport.ClockSecondOnes = Bcd(packet[26], 1);
                    _sport.ClockTenthsSecond = Bcd(packet[24], 0);
                }

                /**************BEGIN LACROSSE FOULS****************/
                _sport.HomePenaltyPlayer1Tens = Bcd(packet[7], 0);
                _sport.HomePenaltyPlayer1Ones = Bcd(packet[7], 1);
                _sport.HomePenaltyPlayer1ClockMinutesTens = ' ';
                _sport.HomePenaltyPlayer1ClockMinutesOnes = Bcd(packet[15], 0);
                _sport.HomePenaltyPlayer1ClockSecondTens = Bcd(packet[27], 0);
                _sport.HomePenaltyPlayer1ClockSecondOnes = Bcd(packet[27], 1);


                _sport.HomePenaltyPlayer2Tens = Bcd(packet[19], 0);
                _sport.HomePenaltyPlayer2Ones = Bcd(packet[19], 1);
                _sport.HomePenaltyPlayer2ClockMinutesTens = ' ';
                _sport.HomePenaltyPlayer2ClockMinutesOnes = Bcd(packet[15], 1);
                _sport.HomePenaltyPlayer2ClockSecondTens = Bcd(packet[23], 0);
                _sport.HomePenaltyPlayer2ClockSecondOnes = Bcd(packet[23], 1);

                // Only two penalties per side are decoded, so the third slot is blanked on every
                // 0x70 packet.
                _sport.HomePenaltyPlayer3Tens = ' ';
                _sport.HomePenaltyPlayer3Ones = ' ';
                _sport.HomePenaltyPlayer3ClockMinutesTens = ' ';
                _sport.HomePenaltyPlayer3ClockMinutesOnes = ' ';
                _sport.HomePenaltyPlayer3ClockSecondTens = ' ';
                _sport.HomePenaltyPlayer3ClockSecondOnes = ' ';

                // Guest penalties mirror the home layout with bytes 5, 25, 17 and 21, sharing byte
                // 13 for minutes.
                _sport.GuestPenaltyPlayer1Tens = Bcd(packet[5], 0);
                _sport.GuestPenaltyPlayer1Ones = Bcd(packet[5], 1);
                _sport.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                _sport.GuestPenaltyPlayer1ClockMinutesOnes = Bcd(packet[13], 0);
                _sport.GuestPenaltyPlayer1ClockSecondTens = Bcd(packet[25], 0);
                _sport.GuestPenaltyPlayer1ClockSecondOnes = Bcd(packet[25], 1);

                _sport.GuestPenaltyPlayer2Tens = Bcd(packet[17], 0);
                _sport.GuestPenaltyPlayer2Ones = Bcd(packet[17], 1);
                _sport.GuestPenaltyPlayer2ClockMinutesTens = ' ';
                _sport.GuestPenaltyPlayer2ClockMinutesOnes = Bcd(packet[13], 1);
                _sport.GuestPenaltyPlayer2ClockSecondTens = Bcd(packet[21], 0);
                _sport.GuestPenaltyPlayer2ClockSecondOnes = Bcd(packet[21], 1);

                _sport.GuestPenaltyPlayer3Tens = ' ';
                _sport.GuestPenaltyPlayer3Ones = ' ';
                _sport.GuestPenaltyPlayer3ClockMinutesTens = ' ';
                _sport.GuestPenaltyPlayer3ClockMinutesOnes = ' ';
                _sport.GuestPenaltyPlayer3ClockSecondTens = ' ';
                _sport.GuestPenaltyPlayer3ClockSecondOnes = ' ';

                _sport.Period = Bcd(packet[10], 1);

                _sport.ShotClockTens = Bcd(packet[16], 0);
                _sport.ShotClockOnes = Bcd(packet[16], 1);

                // Home score is byte 8 and guest score is byte 6, the same bytes the soccer MPCX
                // and baseball MPC7 decoders use.
                _sport.HomeScoreTens = Bcd(packet[8], 0);
                _sport.HomeScoreOnes = Bcd(packet[8], 1);

                _sport.GuestScoreTens = Bcd(packet[6], 0);
                _sport.GuestScoreOnes = Bcd(packet[6], 1);
            }
            return _sport;
        }

        #endregion
    }
}
