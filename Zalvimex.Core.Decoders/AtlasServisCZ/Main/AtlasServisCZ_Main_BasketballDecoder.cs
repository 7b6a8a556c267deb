/*
 * Decodes basketball scoreboard packets and chooses a layout by exact packet length. Each
 * supported length maps to a static routine that reads fixed byte offsets into one Basketball
 * object held for the decoder's lifetime. Some bytes are read twice: once as a digit and once for
 * their 0x80 bit. That bit selects the clock format, the shot clock format, the possession arrow
 * or a timeout count. Because the same object is filled and returned on every call, a layout that
 * skips a field leaves it as an earlier packet set it. An unlisted length throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AtlasServisCZ.Main
{    class BasketballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Passed into whichever static routine Decode picks, and returned to the caller as the
        /// same instance each time.
        /// </summary>
        private readonly Basketball _sport;

        /// <summary>
        /// The table is keyed by packet.Length. Both 198 and 200 map to Decode198Byte, so a
        /// 200-byte packet is read at the same offsets as a 198-byte one.
        /// </summary>
        private Dictionary<int, Func<Basketball, byte[], Sport>> _packetSizeDictionary =
            new Dictionary<int, Func<Basketball, byte[], Sport>>
            {
                {232, Decode232Byte},
                {228, Decode228Byte},
                {159, Decode159Byte},
                {164, Decode164Byte},
                {198, Decode198Byte},
                {200, Decode198Byte}
            };

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        /// <summary>
        /// The lookup uses the exact length, so a packet one byte longer or shorter than a listed
        /// size is rejected.
        /// </summary>
        public Sport Decode(byte[] packet)
        {
            if (_packetSizeDictionary.TryGetValue(packet.Length, out var decoder))
            {
                return decoder(_sport, packet);
            }

            // This is thrown for every length not in the table, including an empty packet, so
            // nothing from that packet reaches the Basketball object.
            throw new NotImplementedException($"Unknown Packet Size [{packet.Length}]");
        }

        /// <summary>
        /// The 232-byte layout: guest fouls at 4, home score at 5-7, clock at 8-11, period at 14,
        /// home fouls at 15, guest score at 16-18 and shot clock at 185-186.
        /// </summary>
        private static Sport Decode232Byte(Basketball sport, byte[] packet)
        {
            sport.EventId = EventType.Basketball;

            sport.HomeFoulOnes = DigitAtlasServisCZ(packet[15]);
            sport.GuestFoulOnes = DigitAtlasServisCZ(packet[4]);

            // When bit 0x80 of byte 9 is set, bytes 8-11 are minute tens, minute ones, second tens
            // and second ones, and tenths are fixed at '0'. When it is clear, bytes 8-10 are
            // seconds and tenths, and minutes show as 00.
            if ((packet[9] & 0x80) == 0x80)
            {
                // A blank leading minute digit becomes '0', so five minutes reads 05 rather than a
                // space followed by 5.
                sport.ClockMinutesTens = DigitAtlasServisCZ(packet[8]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[8]);
                sport.ClockMinutesOnes = DigitAtlasServisCZ(packet[9]);
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[10]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[11]);
                sport.ClockTenthsSecond = '0';
            }
            else
            {
                sport.ClockMinutesTens = '0';
                sport.ClockMinutesOnes = '0';
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[8]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[9]);
                sport.ClockTenthsSecond = DigitAtlasServisCZ(packet[10]);
            }

            sport.HomeScoreHundreds = DigitAtlasServisCZ(packet[5]);
            sport.HomeScoreTens = DigitAtlasServisCZ(packet[6]);
            sport.HomeScoreOnes = DigitAtlasServisCZ(packet[7]);

            sport.Period = DigitAtlasServisCZ(packet[14]);

            sport.GuestScoreHundreds = DigitAtlasServisCZ(packet[16]);
            sport.GuestScoreTens = DigitAtlasServisCZ(packet[17]);
            sport.GuestScoreOnes = DigitAtlasServisCZ(packet[18]);

            // When bit 0x80 of byte 186 is set, 185-186 are seconds and tenths, with tens forced
            // to '0'. When it is clear, 185-186 are whole-second tens and ones.
            if ((packet[186] & 0x80) == 0x80)
            {
                sport.ShotClockSecondTens = '0';
                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[185]);
                sport.ShotClockTenthsSecond = DigitAtlasServisCZ(packet[186]);
            }
            else
            {
                sport.ShotClockSecondTens = DigitAtlasServisCZ(packet[185]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[185]);

                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[186]);
                // Tenths are set to a space here. The 228-, 164- and 198-byte layouts set '0' in
                // the same case.
                sport.ShotClockTenthsSecond = ' ';
            }

            // Byte 8 is also a clock digit above, but here only its 0x80 bit matters. Set gives
            // the home arrow '<' and clear gives the guest arrow '>', so exactly one side is
            // marked.
            if ((packet[8] & 0x80) == 0x80)
            {
                sport.HomePossession = '<';
                sport.GuestPossession = ' ';
            }
            else
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }

            return sport;
        }

        /// <summary>
        /// The 228-byte layout: guest fouls at 6, clock at 7-10 with its format bit in byte 8, home
        /// fouls at 11, home score at 12-14, period at 15, guest score at 16-18, and shot clock at
        /// 213-214 flagged by byte 214.
        /// </summary>
        private static Sport Decode228Byte(Basketball sport, byte[] packet)
        {
            Console.WriteLine();
            sport.EventId = EventType.Basketball;

            sport.HomeFoulOnes = DigitAtlasServisCZ(packet[11]);
            sport.GuestFoulOnes = DigitAtlasServisCZ(packet[6]);

            // This is the same clock rule as the 232-byte layout, shifted one byte down: the flag
            // is in byte 8 and the digits start at 7.
            if ((packet[8] & 0x80) == 0x80)
            {
                sport.ClockMinutesTens = DigitAtlasServisCZ(packet[7]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[7]);
                sport.ClockMinutesOnes = DigitAtlasServisCZ(packet[8]);
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[9]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[10]);
                sport.ClockTenthsSecond = '0';
            }
            else
            {
                sport.ClockMinutesTens = '0';
                sport.ClockMinutesOnes = '0';
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[7]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[8]);
                sport.ClockTenthsSecond = DigitAtlasServisCZ(packet[9]);
            }

            sport.HomeScoreHundreds = DigitAtlasServisCZ(packet[12]);
            sport.HomeScoreTens = DigitAtlasServisCZ(packet[13]);
            sport.HomeScoreOnes = DigitAtlasServisCZ(packet[14]);

            sport.Period = DigitAtlasServisCZ(packet[15]);

            sport.GuestScoreHundreds = DigitAtlasServisCZ(packet[16]);
            sport.GuestScoreTens = DigitAtlasServisCZ(packet[17]);
            sport.GuestScoreOnes = DigitAtlasServisCZ(packet[18]);

            if ((packet[214] & 0x80) == 0x80)
            {
                sport.ShotClockSecondTens = '0';
                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[213]);
                sport.ShotClockTenthsSecond = DigitAtlasServisCZ(packet[214]);
            }
            else
            {
                sport.ShotClockSecondTens = DigitAtlasServisCZ(packet[213]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[213]);

                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[214]);
                sport.ShotClockTenthsSecond = '0';
            }

            // Possession comes from bit 0x80 of byte 7, which is the first clock byte in this
            // layout.
            if ((packet[7] & 0x80) == 0x80)
            {
                sport.HomePossession = '<';
                sport.GuestPossession = ' ';
            }
            else
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }

            return sport;
        }

        /// <summary>
        /// The 159-byte layout is read with DigitAtlasServisCZ160byte. It has two-digit scores
        /// (home at 3-4, guest at 6-7), the clock at 9-12 with its format bit in byte 10, guest
        /// fouls at 13 and the shot clock at 144-145.
        /// </summary>
        private static Sport Decode159Byte(Basketball sport, byte[] packet)
        {
            sport.EventId = EventType.Basketball;

            sport.HomeFoulOnes = DigitAtlasServisCZ160byte(packet[5]);
            sport.GuestFoulOnes = DigitAtlasServisCZ160byte(packet[13]);

            if ((packet[10] & 0x80) == 0x80)
            {
                sport.ClockMinutesTens = DigitAtlasServisCZ160byte(packet[9]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ160byte(packet[9]);
                sport.ClockMinutesOnes = DigitAtlasServisCZ160byte(packet[10]);
                sport.ClockSecondTens = DigitAtlasServisCZ160byte(packet[11]);
                sport.ClockSecondOnes = DigitAtlasServisCZ160byte(packet[12]);
                sport.ClockTenthsSecond = '0';
            }
            else
            {
                sport.ClockMinutesTens = '0';
                sport.ClockMinutesOnes = '0';
                sport.ClockSecondTens = DigitAtlasServisCZ160byte(packet[9]);
                sport.ClockSecondOnes = DigitAtlasServisCZ160byte(packet[10]);
                sport.ClockTenthsSecond = DigitAtlasServisCZ160byte(packet[11]);
            }

            // The shot clock has no format bit here and fills only its tens and ones. Shot clock
            // tenths, score hundreds and possession are not written, so they keep whatever an
            // earlier packet of another length left.
            sport.ShotClockSecondTens = DigitAtlasServisCZ160byte(packet[144]) == ' '
                ? '0'
                : DigitAtlasServisCZ160byte(packet[144]);
            sport.ShotClockSecondOnes = DigitAtlasServisCZ160byte(packet[145]);

            sport.HomeScoreTens = DigitAtlasServisCZ160byte(packet[3]);
            sport.HomeScoreOnes = DigitAtlasServisCZ160byte(packet[4]);

            sport.Period = DigitAtlasServisCZ160byte(packet[5]);

            sport.GuestScoreTens = DigitAtlasServisCZ160byte(packet[6]);
            sport.GuestScoreOnes = DigitAtlasServisCZ160byte(packet[7]);

            return sport;
        }

        /// <summary>
        /// The 164-byte layout: timeout clock at 2-3, home score at 4-6, clock at 7-10 with its
        /// format bit in byte 8, home fouls at 11, period at 12, guest fouls at 13, guest score at
        /// 14-16, and shot clock at 149-150 flagged by byte 150.
        /// </summary>
        private static Sport Decode164Byte(Basketball sport, byte[] packet)
        {
            sport.EventId = EventType.Basketball;

            sport.HomeFoulOnes = DigitAtlasServisCZ(packet[11]);
            sport.GuestFoulOnes = DigitAtlasServisCZ(packet[13]);

            if ((packet[8] & 0x80) == 0x80)
            {
                sport.ClockMinutesTens = DigitAtlasServisCZ(packet[7]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[7]);
                sport.ClockMinutesOnes = DigitAtlasServisCZ(packet[8]);
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[9]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[10]);
                sport.ClockTenthsSecond = '0';
            }
            else
            {
                sport.ClockMinutesTens = '0';
                sport.ClockMinutesOnes = '0';
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[7]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[8]);
                sport.ClockTenthsSecond = DigitAtlasServisCZ(packet[9]);
            }

            sport.TimeoutClockSecondTens = DigitAtlasServisCZ(packet[2]);
            sport.TimeoutClockSecondOnes = DigitAtlasServisCZ(packet[3]);

            // Timeout counts come from the 0x80 bits of the score bytes (home 4-6, guest 14-16).
            // The previous count is passed in so GetAtlasTimeoutValue can hold it across a
            // one-step drop.
            sport.HomeTimeouts = GetAtlasTimeoutValue(packet[4], packet[5], packet[6], sport.HomeTimeouts);
            sport.GuestTimeouts = GetAtlasTimeoutValue(packet[14], packet[15], packet[16], sport.GuestTimeouts);

            sport.HomeScoreHundreds = DigitAtlasServisCZ(packet[4]);
            sport.HomeScoreTens = DigitAtlasServisCZ(packet[5]);
            sport.HomeScoreOnes = DigitAtlasServisCZ(packet[6]);

            sport.Period = DigitAtlasServisCZ(packet[12]);

            sport.GuestScoreHundreds = DigitAtlasServisCZ(packet[14]);
            sport.GuestScoreTens = DigitAtlasServisCZ(packet[15]);
            sport.GuestScoreOnes = DigitAtlasServisCZ(packet[16]);

            if ((packet[150] & 0x80) == 0x80)
            {
                sport.ShotClockSecondTens = '0';
                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[149]);
                sport.ShotClockTenthsSecond = DigitAtlasServisCZ(packet[150]);
            }
            else
            {
                sport.ShotClockSecondTens = DigitAtlasServisCZ(packet[149]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[149]);

                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[150]);
                sport.ShotClockTenthsSecond = '0';
            }

            if ((packet[7] & 0x80) == 0x80)
            {
                sport.HomePossession = '<';
                sport.GuestPossession = ' ';
            }
            else
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }

            return sport;
        }

        /// <summary>
        /// The 198- and 200-byte layout: timeout clock at 4-5, guest fouls at 6, clock at 7-10,
        /// home fouls at 11, home score at 12-14, period at 15, guest score at 16-18, and shot
        /// clock at 151-152 flagged by byte 152.
        /// </summary>
        private static Sport Decode198Byte(Basketball sport, byte[] packet)
        {
            sport.EventId = EventType.Basketball;
            sport.HomeFoulOnes = DigitAtlasServisCZ(packet[11]);
            sport.GuestFoulOnes = DigitAtlasServisCZ(packet[6]);

            if ((packet[8] & 0x80) == 0x80)
            {
                sport.ClockMinutesTens = DigitAtlasServisCZ(packet[7]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[7]);
                sport.ClockMinutesOnes = DigitAtlasServisCZ(packet[8]);
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[9]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[10]);
                sport.ClockTenthsSecond = '0';
            }
            else
            {
                sport.ClockMinutesTens = '0';
                sport.ClockMinutesOnes = '0';
                sport.ClockSecondTens = DigitAtlasServisCZ(packet[7]);
                sport.ClockSecondOnes = DigitAtlasServisCZ(packet[8]);
                sport.ClockTenthsSecond = DigitAtlasServisCZ(packet[9]);
            }

            sport.TimeoutClockSecondTens = DigitAtlasServisCZ(packet[4]);
            sport.TimeoutClockSecondOnes = DigitAtlasServisCZ(packet[5]);

            // As in the 164-byte layout, timeout counts come from the 0x80 bits of the score
            // bytes, here home 12-14 and guest 16-18.
            sport.HomeTimeouts = GetAtlasTimeoutValue(packet[12], packet[13], packet[14], sport.HomeTimeouts);
            sport.GuestTimeouts = GetAtlasTimeoutValue(packet[16], packet[17], packet[18], sport.GuestTimeouts);

            sport.HomeScoreHundreds = DigitAtlasServisCZ(packet[12]);
            sport.HomeScoreTens = DigitAtlasServisCZ(packet[13]);
            sport.HomeScoreOnes = DigitAtlasServisCZ(packet[14]);

            sport.Period = DigitAtlasServisCZ(packet[15]);

            sport.GuestScoreHundreds = DigitAtlasServisCZ(packet[16]);
            sport.GuestScoreTens = DigitAtlasServisCZ(packet[17]);
            sport.GuestScoreOnes = DigitAtlasServisCZ(packet[18]);

            if ((packet[152] & 0x80) == 0x80)
            {
                sport.ShotClockSecondTens = '0';
                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[151]);
                sport.ShotClockTenthsSecond = DigitAtlasServisCZ(packet[152]);
            }
            else
            {
                sport.ShotClockSecondTens = DigitAtlasServisCZ(packet[151]) == ' '
                    ? '0'
                    : DigitAtlasServisCZ(packet[151]);

                sport.ShotClockSecondOnes = DigitAtlasServisCZ(packet[152]);
                sport.ShotClockTenthsSecond = '0';
            }

            if ((packet[7] & 0x80) == 0x80)
            {
                sport.HomePossession = '<';
                sport.GuestPossession = ' ';
            }
            else
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }

            return sport;
        }

        /// <summary>
        /// Turns three flag bits into a timeout count digit, taking the last known count from the
        /// Basketball object as input.
        /// </summary>
        private static char GetAtlasTimeoutValue(byte byte1, byte byte2, byte byte3, char currentContractTimeout)
        {
            // The highest-numbered byte with bit 0x80 set wins: byte3 gives 3, else byte2 gives 2,
            // else byte1 gives 1, else 0. Flags on byte1 and byte3 together still give 3.
            var currentProtocolTimeout = (byte3 & 0x80) == 0x80
                ? 3
                : (byte2 & 0x80) == 0x80
                    ? 2
                    : (byte1 & 0x80) == 0x80
                        ? 1
                        : 0;

            // A non-digit current value, such as a space, fails to parse, so the count from the
            // flags is returned unchanged.
            if (int.TryParse(currentContractTimeout.ToString(), out var parsedValue))
            {
                // A count exactly one below the current value is ignored and the current value
                // kept. For example, current '3' with flags giving 2 returns '3', while flags
                // giving 1 return '1' and flags giving 3 return '3'.
                if (currentProtocolTimeout == parsedValue - 1)
                {
                    // Adding 48 maps 0-9 to the characters '0'-'9', so a parsed value of 3 becomes
                    // '3'.
                    return (char)(parsedValue + 48);
                }

                return (char)(currentProtocolTimeout + 48);
            }
            else
            {
                return (char)(currentProtocolTimeout + 48);
            }
        }
    }
}
