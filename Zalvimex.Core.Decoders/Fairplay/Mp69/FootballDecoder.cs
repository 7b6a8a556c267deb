/*
 * Decodes a football packet into one reused Football state object, taking quarter, clock, scores,
 * horn and possession flags from fixed byte positions. A packet shorter than 7 bytes updates only
 * EventId, and every other field keeps its earlier value.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp69
{
    /// <summary>
    /// Uses the same clock and score layout as the MP69 basketball decoder, but without bonus flags
    /// or hundreds digits.
    /// </summary>
    public class FootballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        /// <summary>
        /// Each Decode call writes into and returns this same instance.
        /// </summary>
        private readonly Contracts.Football _sport;
        public FootballDecoder()
        {
            _sport = new Contracts.Football();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            if (packet.Length >= 7)
            {
                _sport.Quarter = Bcd(packet[2], false);

                // 0xF in the low nibble of byte 5 selects seconds.tenths, otherwise
                // minutes:seconds.
                if ((packet[5] & 15) == 15)
                {
                    // In seconds.tenths mode, byte 6 gives seconds and the high nibble of byte 5
                    // gives tenths, so the minute digits are blanked.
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

                // Home score comes from byte 4 and guest score from the earlier byte 3.
                _sport.HomeScoreTens = Bcd(packet[4], true);
                _sport.HomeScoreOnes = Bcd(packet[4], false);
                _sport.GuestScoreTens = Bcd(packet[3], true);
                _sport.GuestScoreOnes = Bcd(packet[3], false);
                // The horn needs both 0x40 and 0x20 set in byte 0, so 0x40 alone gives a space.
                _sport.Horn = ((packet[0] & 0x60) == 0x60) ? 'H' : ' ';
                _sport.HomePossession = ((packet[1] & 8) == 8) ? '<' : ' ';
                _sport.GuestPossession = ((packet[1] & 4) == 4) ? '>' : ' ';
            }

            return _sport;
        }
    }
}
