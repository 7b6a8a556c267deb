/*
 * Decodes a Funtronix volleyball packet of at least 16 bytes into one Volleyball object that is
 * created once and refilled on every call. It uses the soccer layout: bits 8 and 4 of byte 0 set
 * the two serve markers independently, bytes 1 to 5 the scores, byte 7 the game, bytes 8 to 12 the
 * clock, and bytes 13 and 15 the games won.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Funtronix.Main
{
    public class VolleyballDecoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball _sport;

        public VolleyballDecoder()
        {
            _sport = new Volleyball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;
            _sport.HomeServe = (packet[0] & 8) != 0 ? '*' : ' ';
            _sport.GuestServe = (packet[0] & 4) != 0 ? '*' : ' ';
            _sport.HomeScoreTens = Bcd(packet[2], 0);
            _sport.HomeScoreOnes = Bcd(packet[1], 0);
            _sport.GuestScoreTens = Bcd(packet[5], 0);
            _sport.GuestScoreOnes = Bcd(packet[4], 0);
            _sport.Game = Bcd(packet[7]);

            // As in soccer, bit 16 of byte 8 picks minutes:seconds, and byte 8 also supplies
            // ClockMinutesTens. Otherwise byte 12 gives tenths and minutes become '0'.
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

            _sport.HomeGamesWon = Bcd(packet[13]);
            _sport.GuestGamesWon = Bcd(packet[15]);
            
            return _sport;
        }
    }
}
