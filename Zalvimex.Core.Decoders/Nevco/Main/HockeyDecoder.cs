/*
 * Decodes a fixed-layout hockey packet into one reused HockeyLacrosse object: the game clock, shot
 * clock, scores, goal and horn markers, shots on goal, period and four penalty slots. Most bytes
 * carry more than one field, with one-argument Bcd and Bcd(...,1) reading different values from
 * the same byte. Bytes 11, 17 and 21 also hold flag bits. The clock digits are decoded first and
 * ClockMode is then derived from the stored minutes, so that assignment must stay after them.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Nevco.Main
{
    public class HockeyDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Reused across calls; every Decode overwrites it and returns the same reference.
        /// </summary>
        private readonly HockeyLacrosse _sport;

        /// <summary>
        /// Constructor
        /// </summary>
        public HockeyDecoder()
        {
            _sport = new HockeyLacrosse();
        }

        /// <summary>
        /// Decodes a packet
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Hockey;
            // Bytes 17 and 21 also carry the goal and horn bits read further down; their clock
            // digits are read here through the three-argument overload.
            _sport.ClockMinutesTens = Bcd(packet[17], (byte)3, 0);
            _sport.ClockMinutesOnes = Bcd(packet[19]);
            _sport.ClockSecondTens = Bcd(packet[21], (byte)7, 0);
            _sport.ClockSecondOnes = Bcd(packet[23]);
            _sport.ClockTenthsSecond = Bcd(packet[32]);
            // Both minute digits '0' selects the '.' layout, and '0' with '5' keeps ':'. The
            // tenths digit from byte 32 is stored either way.
            _sport.ClockMode = _sport.ClockMinutesTens == '0' && _sport.ClockMinutesOnes == '0' ? '.' : ':';

            _sport.ShotClockTens = Bcd(packet[4]);
            _sport.ShotClockOnes = Bcd(packet[6]);

            _sport.HomeScoreTens = Bcd(packet[15]);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[13]);
            // Bit 0x04 of byte 17 lights the home goal marker and bit 0x08 the guest marker; 0x0C
            // lights both.
            _sport.HomeGoal = (packet[17] & 0x04) != 0 ? '*' : ' ';

            _sport.GuestScoreTens = Bcd(packet[33]);
            _sport.GuestScoreOnes = BcdZeroBlank(packet[31]);
            _sport.GuestGoal = (packet[17] & 0x08) != 0 ? '*' : ' ';

            // Timeouts and player pop-ups are not read from the packet and are reset to blanks on
            // every call.
            _sport.HomeTimeOut = ' ';
            _sport.GuestTimeOut = ' ';
            _sport.HomePlayerPopUp = "  ";
            _sport.GuestPlayerPopUp = "  ";

            _sport.HomeShotOnGoalTens = Bcd(packet[16], 1);
            _sport.HomeShotOnGoalOnes = Bcd(packet[14], 1);

            _sport.GuestShotOnGoalTens = Bcd(packet[12], 1);
            _sport.GuestShotOnGoalOnes = Bcd(packet[10], 1);

            _sport.Period = Bcd(packet[27]);
            // Bit 0x08 of byte 21 sets the horn marker, alongside the clock seconds-tens read from
            // the same byte.
            _sport.Horn = (packet[21] & 0x08) != 0 ? 'H' : ' ';

            _sport.HomePenaltyPlayer1Tens = Bcd(packet[9]);
            _sport.HomePenaltyPlayer1Ones = Bcd(packet[7]);
            // Each penalty slot takes its minutes-tens from byte 11 through MaskOneZero with its
            // own single-bit value: 1 and 2 for the home slots, 4 and 8 for the guest slots.
            _sport.HomePenaltyPlayer1ClockMinutesTens = MaskOneZero(packet[11], 1);
            _sport.HomePenaltyPlayer1ClockMinutesOnes = Bcd(packet[3], 1);
            _sport.HomePenaltyPlayer1ClockSecondTens = Bcd(packet[5], 1);
            _sport.HomePenaltyPlayer1ClockSecondOnes = Bcd(packet[7], 1);

            // The home slot 2 player number reuses bytes 29 and 27 through the second overload;
            // byte 27 also supplied Period above.
            _sport.HomePenaltyPlayer2Tens = Bcd(packet[29], 1);
            _sport.HomePenaltyPlayer2Ones = Bcd(packet[27], 1);
            _sport.HomePenaltyPlayer2ClockMinutesTens = MaskOneZero(packet[11], 2);
            _sport.HomePenaltyPlayer2ClockMinutesOnes = Bcd(packet[9], 1);
            _sport.HomePenaltyPlayer2ClockSecondTens = Bcd(packet[11], 1);
            _sport.HomePenaltyPlayer2ClockSecondOnes = Bcd(packet[13], 1);

            // Guest slot 1 takes its player number from bytes 5 and 3, whose other reads give the
            // home slot 1 clock digits.
            _sport.GuestPenaltyPlayer1Tens = Bcd(packet[5]);
            _sport.GuestPenaltyPlayer1Ones = Bcd(packet[3]);
            _sport.GuestPenaltyPlayer1ClockMinutesTens = MaskOneZero(packet[11], 4);
            _sport.GuestPenaltyPlayer1ClockMinutesOnes = Bcd(packet[15], 1);
            _sport.GuestPenaltyPlayer1ClockSecondTens = Bcd(packet[17], 1);
            _sport.GuestPenaltyPlayer1ClockSecondOnes = Bcd(packet[19], 1);

            _sport.GuestPenaltyPlayer2Tens = Bcd(packet[33], 1);
            _sport.GuestPenaltyPlayer2Ones = Bcd(packet[31], 1);
            _sport.GuestPenaltyPlayer2ClockMinutesTens = MaskOneZero(packet[11], 8);
            _sport.GuestPenaltyPlayer2ClockMinutesOnes = Bcd(packet[21], 1);
            _sport.GuestPenaltyPlayer2ClockSecondTens = Bcd(packet[23], 1);
            _sport.GuestPenaltyPlayer2ClockSecondOnes = Bcd(packet[25], 1);

            return _sport;
        }
    }
}
