/*
 * Decodes several subcodes of one packet format into a BaseballSoftball state tagged with the
 * sport given at construction, so one class serves both baseball and softball. Each call reads
 * packet[0] as the subcode and packet[1] + 5 as the frame length. It then fills only those fields
 * of that subcode whose byte lies inside the frame. Subcode 0x40 carries counts and totals, 0x41
 * and 0x42 per-inning guest and home scores, 0x3d the half-inning, 0x0c batter and inning, 0x0b
 * the game clock, and 0x03 the pitch count. The 0x03 case relies on the half-inning stored on
 * Sport by an earlier 0x3d packet. Unknown subcodes return Sport with only EventId written.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class BaseballSoftballDecoder : DecoderBase<BaseballSoftball>
    {
        /// <summary>
        /// Set once in the constructor and written to EventId on every Decode call.
        /// </summary>
        private readonly EventType _eventType;
        public BaseballSoftballDecoder(EventType eventType)
        {
            _eventType = eventType;
        }

        /// <summary>
        /// Decode packet
        /// </summary>
        /// <param name="packet">packet to apply Protocol</param>
        /// <returns>decoded object to be sent to mater</returns>
        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = _eventType;
            int subCode = packet[0];
            // A byte at index i is read only when length > i + 1. For example, packet[1] = 10
            // gives length 15, so in case 0x40 bytes 7 to 13 are read and guest hits ones at byte
            // 14 and later fields are skipped.
            var length = packet[1] + 5;

            switch (subCode)
            {
                case 0x40:
                    if (length > 8)
                    {
                        Sport.Balls = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.Strikes = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 10)
                    {
                        Sport.Outs = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        // Only these three byte values are recognised; any other value leaves
                        // ErrorFlag as it was.
                        switch (packet[10])
                        {
                            case 0xF6:
                                Sport.ErrorFlag = 'H';
                                break;
                            case 0xF9:
                                Sport.ErrorFlag = 'E';
                                break;
                            case 0x00:
                                Sport.ErrorFlag = ' ';
                                break;
                        }
                    }
                    if (length > 12)
                    {
                        Sport.GuestRunTens = DecoderCommon.Digit(packet[11]);
                    }
                    if (length > 13)
                    {
                        Sport.GuestRunOnes = DecoderCommon.Digit(packet[12]);
                    }
                    if (length > 14)
                    {
                        Sport.GuestHitsTens = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.GuestHitsOnes = DecoderCommon.Digit(packet[14]);
                    }
                    if (length > 16)
                    {
                        Sport.GuestErrors = DecoderCommon.Digit(packet[15]);
                    }
                    if (length > 17)
                    {
                        Sport.HomeRunTens = DecoderCommon.Digit(packet[16]);
                    }
                    if (length > 18)
                    {
                        Sport.HomeRunOnes = DecoderCommon.Digit(packet[17]);
                    }
                    if (length > 19)
                    {
                        Sport.HomeHitsTens = DecoderCommon.Digit(packet[18]);
                    }
                    if (length > 20)
                    {
                        Sport.HomeHitsOnes = DecoderCommon.Digit(packet[19]);
                    }
                    if (length > 21)
                    {
                        Sport.HomeErrors = DecoderCommon.Digit(packet[20]);
                    }
                    break;
                // Bytes 5 to 14 hold guest innings 1 to 10 in order. Bytes 15 and 16 are not read,
                // and GuestErrorNumber at byte 17 needs a length of at least 19.
                case 0x41:
                    if (length > 6)
                    {
                        Sport.GuestInning1 = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.GuestInning2 = DecoderCommon.Digit(packet[6]);
                    }
                    if (length > 8)
                    {
                        Sport.GuestInning3 = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.GuestInning4 = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 10)
                    {
                        Sport.GuestInning5 = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.GuestInning6 = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 12)
                    {
                        Sport.GuestInning7 = DecoderCommon.Digit(packet[11]);
                    }
                    if (length > 13)
                    {
                        Sport.GuestInning8 = DecoderCommon.Digit(packet[12]);
                    }
                    if (length > 14)
                    {
                        Sport.GuestInning9 = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.GuestInning10 = DecoderCommon.Digit(packet[14]);
                    }
                    if (length > 18)
                    {
                        Sport.GuestErrorNumber = DecoderCommon.Digit(packet[17]);
                    }
                    break;

                // Same byte layout as case 0x41, filled into the home-side innings, with no error
                // number.
                case 0x42:
                    if (length > 6)
                    {
                        Sport.HomeInning1 = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.HomeInning2 = DecoderCommon.Digit(packet[6]);
                    }
                    if (length > 8)
                    {
                        Sport.HomeInning3 = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.HomeInning4 = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 10)
                    {
                        Sport.HomeInning5 = DecoderCommon.Digit(packet[9]);
                    }
                    if (length > 11)
                    {
                        Sport.HomeInning6 = DecoderCommon.Digit(packet[10]);
                    }
                    if (length > 12)
                    {
                        Sport.HomeInning7 = DecoderCommon.Digit(packet[11]);
                    }
                    if (length > 13)
                    {
                        Sport.HomeInning8 = DecoderCommon.Digit(packet[12]);
                    }
                    if (length > 14)
                    {
                        Sport.HomeInning9 = DecoderCommon.Digit(packet[13]);
                    }
                    if (length > 15)
                    {
                        Sport.HomeInning10 = DecoderCommon.Digit(packet[14]);
                    }
                    break;

                case 0x3d:
                    if (length > 12)
                    {
                        // Only the low four bits of byte 11 matter: 1 selects top and 2 selects
                        // bottom, so 0x21 also means top. Any other value keeps the current
                        // indicator.
                        switch (packet[11] & (byte)0x0F)
                        {
                            case 0x01:
                                Sport.TopBottomInning = 'T';
                                Sport.TopOfInning = '.';
                                Sport.BottomOfInning = ' ';
                                break;
                            case 0x02:
                                Sport.TopBottomInning = 'B';
                                Sport.TopOfInning = ' ';
                                Sport.BottomOfInning = '.';
                                break;
                        }
                    }
                    break;

                case 0x0c:
                    // Inning tens and ones sit at bytes 5 and 6, and the at-bat digits at bytes 7
                    // and 8. The checks keep the index-plus-one rule even though they are written
                    // out of byte order.
                    if (length > 8)
                    {
                        Sport.AtBatTens = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.AtBatOnes = DecoderCommon.Digit(packet[8]);
                    }
                    if (length > 6)
                    {
                        Sport.InningTens = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.InningOnes = DecoderCommon.Digit(packet[6]);
                    }
                    break;

                // Game clock digits from bytes 5 to 8, minutes first, then seconds.
                case 0x0b:

                    if (length > 6)
                    {
                        Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                    }
                    if (length > 7)
                    {
                        Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                    }
                    if (length > 8)
                    {
                        Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                    }
                    if (length > 9)
                    {
                        Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);
                    }
                    break;

                case 0x03:

                    // Exact lengths pick the side. A 12-byte frame (packet[1] = 7) gives a count
                    // used only in the bottom half, and a 14-byte frame (packet[1] = 9) one used
                    // only in the top half. Any other length, or a mismatching half, leaves
                    // PitchCount unchanged.
                    if (length == 12)
                    {
                        if (Sport.TopBottomInning == 'B')
                        {
                            // Bit 7 set gives a leading '1' and clear gives a blank; the next two
                            // characters come from Digit on bytes 9 and 10, so byte 9 contributes
                            // both the sign and a digit.
                            var sign = ((packet[9] & (byte)0x80) >> 7) == 1 ? '1' : ' ';
                            Sport.PitchCount = $"{sign}{DecoderCommon.Digit(packet[9])}{DecoderCommon.Digit(packet[10])}";
                        }
                    }
                    else
                        if (length == 14)
                    {
                        if (Sport.TopBottomInning == 'T')
                        {
                            // Same construction as the bottom-half case, shifted to bytes 11 and
                            // 12.
                            var sign = ((packet[11] & (byte)0x80) >> 7) == 1 ? '1' : ' ';
                            Sport.PitchCount = $"{sign}{DecoderCommon.Digit(packet[11])}{DecoderCommon.Digit(packet[12])}";
                        }
                    }
                    break;
            }

            return Sport;
        }
    }
}
