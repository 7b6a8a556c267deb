/*
 * Turns raw scoreboard packets into updates on one Football object kept for the decoder's
 * lifetime. Byte 1 selects either the game-state packet (0x81) or the play-clock packet (0xC1).
 * Each call changes only the fields of its packet type, so the returned object keeps earlier
 * values, such as the play clock, between game-state packets.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class FootballDecoder : DecoderCommon, IDecoder
    {
        private readonly Football _sport;

        public FootballDecoder()
        {
            _sport = new Football();
        }

        /// <summary>
        /// Needs at least 14 bytes for type 0x81 and 8 for 0xC1. Any other type byte changes only
        /// EventId, and the same shared object is returned.
        /// </summary>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Football;

            switch (packet[1])
            {
                case 0x81:
                    var ones = Bcd(packet[5], 0);

                    // A non-space selector-0 result from byte 5 means minutes:seconds with tenths
                    // fixed at '0'. A space means seconds.tenths read from bytes 4 and 5, with
                    // both minute digits zeroed.
                    if (ones != ' ')
                    {
                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = Bcd(packet[4], 1);
                        _sport.ClockMinutesOnes = Bcd(packet[4], 0);
                        _sport.ClockSecondTens = Bcd(packet[5], 1);
                        _sport.ClockSecondOnes = ones;
                        _sport.ClockTenthsSecond = '0';
                    }
                    else
                    {
                        _sport.ClockMode = '.';
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Bcd(packet[4], 1);
                        _sport.ClockSecondOnes = Bcd(packet[4], 0);
                        _sport.ClockTenthsSecond = Bcd(packet[5], 1);
                    }

                    _sport.HomeScoreTens = Bcd(packet[6], 1);
                    _sport.HomeScoreOnes = Bcd(packet[6], 0);

                    _sport.GuestScoreTens = Bcd(packet[7], 1);
                    _sport.GuestScoreOnes = Bcd(packet[7], 0);

                    // Possession uses bits 0x08 and 0x04 of byte 10, so 0x0C marks both sides.
                    _sport.HomePossession = (packet[10] & 0x08) == 0x00 ? ' ' : '<';
                    _sport.GuestPossession = (packet[10] & 0x04) == 0x00 ? ' ' : '>';

                    // Either bit of mask 0x30 in byte 11 sounds the horn, so 0x10 alone gives 'H'.
                    _sport.Horn = (packet[11] & 0x30) == 0x00 ? ' ' : 'H';

                    _sport.BallOnTens = Bcd(packet[12], 1);
                    _sport.BallOnOnes = Bcd(packet[12], 0);

                    _sport.Down = Bcd(packet[8], 1);
                    _sport.Quarter = Bcd(packet[8], 0);

                    _sport.HomeTimeouts = Bcd(packet[13], 1);
                    _sport.GuestTimeouts = Bcd(packet[13], 0);

                    _sport.ToGoTens = Bcd(packet[9], 1);
                    _sport.ToGoOnes = Bcd(packet[9], 0);
                    break;

                case 0xC1:
                    _sport.PlayClockTens = Bcd(packet[7], 1);
                    _sport.PlayClockOnes = Bcd(packet[7], 0);
                    break;
            }

            return _sport;
        }
    }
}
