/*
 * Reads a Nevco wrestling packet at fixed odd offsets from 3 to 33 into one reused Wrestling
 * object, overwriting clock, bout and match scores and period on every call. Byte 25 chooses
 * whether bytes 3, 5 and 7 form the weight class (value 12) or the advantage time. Values 4 and 8
 * in byte 25 move the Star marker to home or guest.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Zalvimex.Core.Decoders.Contracts;
    using Zalvimex.Core.Decoders.Utilities;

    public class WrestlingDecoder : DecoderCommon, IDecoder
    {
        private readonly Wrestling _sport;

        public WrestlingDecoder()
        {
            _sport = new Wrestling();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Wrestling;
            _sport.ClockMode = ':';
            _sport.ClockMinutesTens = Bcd(packet[17], 0, '0');
            _sport.ClockMinutesOnes = Bcd(packet[19]);
            _sport.ClockSecondTens = Bcd(packet[21]);
            _sport.ClockSecondOnes = Bcd(packet[23]);
            _sport.ClockTenthsSecond = Space;
            _sport.HomeScoreTens = Bcd(packet[15]);
            _sport.HomeScoreOnes = BcdZeroBlank(packet[13]);
            // Byte 29 holds both match-score tens digits, picked by the second argument: 1 for
            // home, 2 for guest.
            _sport.HomeMatchScoreTens = MaskOneZero(packet[29], 1);
            _sport.HomeMatchScoreOnes = BcdZeroBlank(packet[11]);
            _sport.GuestScoreTens = Bcd(packet[33]);
            _sport.GuestScoreOnes = BcdZeroBlank(packet[31]);
            _sport.GuestMatchScoreTens = MaskOneZero(packet[29], 2);
            _sport.GuestMatchScoreOnes = BcdZeroBlank(packet[9]);

            if (packet[25] == 12)
            {
                _sport.WeightClass = string.Format("{0}{1}{2}", Bcd(packet[3]), Bcd(packet[5]), Bcd(packet[7]));
            }
            else
            {
                _sport.AdvantageTimeMinutesOnes = Bcd(packet[3]);
                _sport.AdvantageTimeSecondTens = Bcd(packet[5]);
                _sport.AdvantageTimeSecondOnes = Bcd(packet[7]);
            }
            // Values other than 4 and 8, including 12, leave both advantage markers unchanged.
            if (packet[25] == 4)
            {
                _sport.AdvantageHome = Star;
                _sport.AdvantageGuest = Space;
            }
            if (packet[25] == 8)
            {
                _sport.AdvantageHome = Space;
                _sport.AdvantageGuest = Star;
            }
            _sport.Period = NevcoDigit(packet[27]);
            return _sport;
        }
    }
}
