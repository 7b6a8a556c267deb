/*
 * Decodes one scoreboard packet into a basketball state object that the decoder keeps and returns
 * on every call. Packets whose second byte is 129 refill the game clock, scores, possession,
 * bonus, period and horn. Any other packet sets only the event id and returns the previous state
 * unchanged. Bytes 10 and 11 are flag bytes that are tested bit by bit.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Basketball0Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Basketball _sport;

        public Basketball0Decoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            if (packet[1] == 129)
            {
                // The ones digit from byte 5 picks the clock layout. When it is not a space, the
                // clock reads minutes:seconds with tenths fixed at '0'. When it is a space, mode
                // '.' is used, minutes are forced to '0', byte 4 gives the seconds, and byte 5's
                // call with 1 gives the tenths.
                var clockSecOnes = Bcd(packet[5]);

                if (clockSecOnes != ' ')
                {
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Bcd(packet[4], 1);
                    _sport.ClockMinutesOnes = Bcd(packet[4]);
                    _sport.ClockSecondTens = Bcd(packet[5], 1);
                    _sport.ClockSecondOnes = clockSecOnes;
                    _sport.ClockTenthsSecond = '0';
                }
                else
                {
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = Bcd(packet[4], 1);
                    _sport.ClockSecondOnes = Bcd(packet[4]);
                    _sport.ClockTenthsSecond = Bcd(packet[5], 1);
                }

                // Hundreds digits are single flags in byte 10: any of bits 16 or 32 shows home
                // '1', and any of bits 64 or 128 shows guest '1'. For example, byte 10 = 0x40
                // gives guest hundreds '1' and a blank home hundreds.
                _sport.HomeScoreHundreds = (packet[10] & 48) != 0 ? '1' : ' ';
                _sport.HomeScoreTens = Bcd(packet[6], 1);
                _sport.HomeScoreOnes = Bcd(packet[6]);
                _sport.GuestScoreHundreds = (packet[10] & 192) != 0 ? '1' : ' ';
                _sport.GuestScoreTens = Bcd(packet[7], 1);
                _sport.GuestScoreOnes = Bcd(packet[7]);

                _sport.HomePossession = (packet[10] & 2) != 0 ? '<' : ' ';
                _sport.GuestPossession = (packet[10] & 1) != 0 ? '>' : ' ';

                // Single bonus comes from byte 10 bits 8 and 4, and double bonus from byte 11 bits
                // 2 and 1.
                _sport.HomeBonus = (packet[10] & 8) != 0 ? 'B' : ' ';
                _sport.HomeDoubleBonus = (packet[11] & 2) != 0 ? 'B' : ' ';
                _sport.GuestBonus = (packet[10] & 4) != 0 ? 'B' : ' ';
                _sport.GuestDoubleBonus = (packet[11] & 1) != 0 ? 'B' : ' ';

                _sport.Period = Bcd(packet[8]);

                // Either bit 16 or bit 32 of byte 11 turns the horn on.
                _sport.Horn = (packet[11] & 48) != 0 ? 'H' : ' ';
            }

            return _sport;
        }
    }
}
