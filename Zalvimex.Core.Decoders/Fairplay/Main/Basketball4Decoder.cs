/*
 * Decodes basketball packets into one state object kept for the life of the decoder. A second byte
 * of 129 carries the main clock, scores, timeouts, possession, bonus, team fouls and the last foul
 * player. A second byte of 193 carries only the shot clock and leaves everything else as the last
 * 129 packet set it. The 129 branch returns at its end, while 193 and any other value fall through
 * to the shared final return, with only the event id refreshed for unknown values.
 */
using System;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Basketball4Decoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Basketball _sport;

        public Basketball4Decoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            char clockSecOnes;
            switch (packet[1])
            {
                case 129:
                    {
                        // When the ones digit from byte 5 is a space, the clock switches to
                        // seconds-and-tenths mode with minutes forced to '0'. Otherwise it reads
                        // minutes:seconds with tenths at '0'.
                        clockSecOnes = Bcd(packet[5]);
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

                        _sport.HomeScoreHundreds = (packet[10] & 48) != 0 ? '1' : ' ';
                        _sport.HomeScoreTens = Bcd(packet[6], 1);
                        _sport.HomeScoreOnes = Bcd(packet[6]);
                        // Bytes 8 and 15 are split. Byte 8 gives home timeouts with 1 and the
                        // period without it, and byte 15 gives guest timeouts with 1 and the foul
                        // player's foul count without it.
                        _sport.HomeTimeouts = Bcd(packet[8], 1);
                        _sport.GuestTimeouts = Bcd(packet[15], 1);
                        _sport.GuestScoreHundreds = (packet[10] & 192) != 0 ? '1' : ' ';
                        _sport.GuestScoreTens = Bcd(packet[7], 1);
                        _sport.GuestScoreOnes = Bcd(packet[7]);
                        // The horn needs both bits 16 and 32 of byte 11 set, so byte 11 = 0x10
                        // alone leaves it off.
                        _sport.Horn = (packet[11] & 48) == 48 ? 'H' : ' ';

                        _sport.HomePossession = (packet[10] & 2) != 0 ? '<' : ' ';
                        _sport.GuestPossession = (packet[10] & 1) != 0 ? '>' : ' ';

                        // No double-bonus fields are written in this decoder, so they keep
                        // whatever values the state object holds.
                        _sport.HomeBonus = (packet[10] & 8) != 0 ? 'B' : ' ';
                        _sport.GuestBonus = (packet[10] & 4) != 0 ? 'B' : ' ';
                        _sport.HomeFoulTens = Bcd(packet[12], 1);
                        _sport.HomeFoulOnes = Bcd(packet[12]);
                        _sport.GuestFoulTens = Bcd(packet[13], 1);
                        _sport.GuestFoulOnes = Bcd(packet[13]);
                        _sport.FoulPlayerTens = Bcd(packet[14], 1);
                        _sport.FoulPlayerOnes = Bcd(packet[14]);
                        _sport.FoulPlayerNumberOfFouls = Bcd(packet[15]);
                        _sport.Period = Bcd(packet[8]);

                        return _sport;
                    }

                // Only the shot clock digits from byte 7 are refreshed. The game clock, scores and
                // fouls stay as the last 129 packet left them.
                case 193:
                    {
                        _sport.ShotClockSecondTens = Bcd(packet[7], 1);
                        _sport.ShotClockSecondOnes = Bcd(packet[7]);

                        break;
                    }
            }

            return _sport;
        }
    }
}
