/*
 * Decodes a Funtronix soccer packet of at least 16 bytes into one Soccer object that is created
 * once and refilled on every call. Flag bits of byte 0 give possession, byte pairs give the
 * scores, byte 7 the period, bytes 8 to 12 the clock, and bytes 13 and 15 the penalties.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Funtronix.Main
{
    public class SoccerDecoder : DecoderCommon, IDecoder
    {
        private readonly Soccer _sport;

        public SoccerDecoder()
        {
            _sport = new Soccer();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Soccer;
            // The two bits are tested independently, so both markers can show at once.
            _sport.HomePossession = (packet[0] & 8) != 0 ? '<' : ' ';
            _sport.GuestPossession = (packet[0] & 2) != 0 ? '>' : ' ';

            // Each ones digit comes from the lower index and the tens from the next one: bytes 1
            // and 2 for home, 4 and 5 for guest.
            _sport.HomeScoreTens = Bcd(packet[2], 0);
            _sport.HomeScoreOnes = Bcd(packet[1], 0);
            _sport.GuestScoreTens = Bcd(packet[5], 0);
            _sport.GuestScoreOnes = Bcd(packet[4], 0);

            _sport.Period = Bcd(packet[7]);

            // Bit 16 of byte 8 selects minutes:seconds, and that same byte also feeds
            // ClockMinutesTens. In the other mode, byte 12 supplies tenths and minutes are forced
            // to '0'.
            if ((packet[8] & 16) != 0)
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Bcd(packet[8]);
                _sport.ClockMinutesOnes = Bcd(packet[9]);
                _sport.ClockSecondTens = Bcd(packet[10]);
                _sport.ClockSecondOnes = Bcd(packet[11]);
                _sport.ClockTenthsSecond = '0';
            }
            else
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Bcd(packet[10]);
                _sport.ClockSecondOnes = Bcd(packet[11]);
                _sport.ClockTenthsSecond = Bcd(packet[12]);
            }
            _sport.HomePenalties = $"{Bcd(packet[13])}";
            _sport.GuestPenalties = $"{Bcd(packet[15])}";

            return _sport;
        }
    }
}
