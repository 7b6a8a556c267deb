/*
 * Decodes a short basketball frame into a reused Basketball object when it holds at least 7 bytes.
 * Bytes 4 and 3 give the home and guest score digits. Bits of byte 1 add a hundreds '1', bonus and
 * possession markers. Bytes 5 and 6 carry the clock in one of two layouts chosen by byte 5.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp69
{
    public class BasketballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Contracts.Basketball _sport;
        public BasketballDecoder()
        {
            _sport = new Contracts.Basketball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            if (packet.Length >= 7)
            {
                _sport.Period = Bcd(packet[2], false);
                _sport.HomeScoreHundreds = ((packet[1] & 0x80) == 0x80) ? '1' : ' ';
                _sport.HomeScoreTens = Bcd(packet[4], true);
                _sport.HomeScoreOnes = Bcd(packet[4], false);

                _sport.GuestScoreHundreds = ((packet[1] & 0x40) == 0x40) ? '1' : ' ';
                _sport.GuestScoreTens = Bcd(packet[3], true);
                _sport.GuestScoreOnes = Bcd(packet[3], false);

                // All four low bits of byte 5 set selects tenths mode, e.g. 0x3F: seconds come
                // from byte 6, tenths from the other Bcd digit of byte 5, and minutes are blanked.
                // Otherwise byte 6 holds minutes and byte 5 seconds.
                if ((packet[5] & 15) == 15)
                {
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = ' ';
                    _sport.ClockMinutesOnes = ' ';
                    _sport.ClockSecondTens = Bcd(packet[6], true);
                    _sport.ClockSecondOnes = Bcd(packet[6], false);
                    _sport.ClockTenthsSecond = Bcd(packet[5], true);
                }
                else
                {
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Bcd(packet[6], true);
                    _sport.ClockMinutesOnes = Bcd(packet[6], false);
                    _sport.ClockSecondTens = Bcd(packet[5], true);
                    _sport.ClockSecondOnes = Bcd(packet[5], false);
                    _sport.ClockTenthsSecond = ' ';
                }

                // Both bits 0x20 and 0x40 must be set; either one alone leaves the horn blank.
                _sport.Horn = ((packet[0] & 0x60) == 0x60) ? 'H' : ' ';
                _sport.GuestBonus = ((packet[1] & 0x10) == 0x10) ? 'B' : ' ';
                _sport.HomeBonus = ((packet[1] & 0x20) == 0x20) ? 'B' : ' ';
                _sport.HomePossession = ((packet[1] & 8) == 8) ? '<' : ' ';
                _sport.GuestPossession = ((packet[1] & 4) == 4) ? '>' : ' ';
            }

            return _sport;
        }

        /// <summary>
        /// Returns the mode byte packet[3] itself as the first item. The second item is a length of
        /// 42 for mode 0x36, 3 for mode 0x0F, or 0 otherwise.
        /// </summary>
        private Tuple<int, int> GetOffsetAndLength(byte[] packet)
        {
            var scoreboardMode = packet[3];

            int len = scoreboardMode == 0x36 ? 42 : scoreboardMode == 0x0F ? 3 : 0;

            return new Tuple<int, int>(scoreboardMode, len);
        }
    }
}
