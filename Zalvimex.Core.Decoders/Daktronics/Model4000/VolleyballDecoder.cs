/*
 * Decodes a fixed-position packet into a single Volleyball object that is created once, then
 * mutated and returned on every call. It fills the clock, home and guest scores, serve markers,
 * games won and the game number, converting each byte with Digit4000. A blank from byte 3 switches
 * the clock to a seconds-and-tenths layout.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    internal class VolleyballDecoder : DecoderCommon, IDecoder
    {
        private readonly Volleyball _sport;

        public VolleyballDecoder()
        {
            _sport = new Volleyball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;
            var clockSeconds = Digit4000(packet[3]);
            // A blank fourth digit selects the sub-minute layout: ClockMode '.', minutes forced to
            // 0, and bytes 0 to 2 as seconds and tenths. Otherwise ClockMode is ':', bytes 0 to 3
            // give minutes and seconds, and tenths are forced to '0'.
            if (clockSeconds == ' ')
            {
                _sport.ClockMode = '.';
                _sport.ClockMinutesTens = '0';
                _sport.ClockMinutesOnes = '0';
                _sport.ClockSecondTens = Digit4000(packet[0]);
                _sport.ClockSecondOnes = Digit4000(packet[1]);
                _sport.ClockTenthsSecond = Digit4000(packet[2]);
            }
            else
            {
                _sport.ClockMode = ':';
                _sport.ClockMinutesTens = Digit4000(packet[0]);
                _sport.ClockMinutesOnes = Digit4000(packet[1]);
                _sport.ClockSecondTens = Digit4000(packet[2]);
                _sport.ClockSecondOnes = clockSeconds;
                _sport.ClockTenthsSecond = '0';
            }

            _sport.HomeScoreTens = Digit4000(packet[4]);
            _sport.HomeScoreOnes = Digit4000(packet[5]);
            _sport.GuestScoreTens = Digit4000(packet[6]);
            _sport.GuestScoreOnes = Digit4000(packet[7]);

            // Bit 1 of byte 9 marks home serving and bit 0 marks guest serving, so 0x03 shows both
            // and 0x00 shows neither.
            if ((packet[9] & 0x02) != 0)
            {
                _sport.HomeServe = '*';
            }
            else
            {
                _sport.HomeServe = ' ';
            }

            if ((packet[9] & 0x01) != 0)
            {
                _sport.GuestServe = '*';
            }
            else
            {
                _sport.GuestServe = ' ';
            }

            // Bytes 8, 12 and 13 are not read.
            _sport.HomeGamesWon = Digit4000(packet[10]);
            _sport.GuestGamesWon = Digit4000(packet[11]);
            _sport.Game = Digit4000(packet[14]);

            return _sport;
        }
    }
}
