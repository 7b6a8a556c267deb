/*
 * Decodes Nisasport main basketball packets into one Basketball object that is reused and returned
 * on every call. Byte 0 always sets the clock-running status and the horn. Byte 1 selects the
 * packet kind: 0x80 carries the clock, shot clock, scores, fouls and timeouts, and these are
 * written only when CorrectPacket accepts the packet. 0xA0 carries the period. Any field a packet
 * does not touch keeps its value from earlier packets.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

// ReSharper disable once CheckNamespace
namespace Zalvimex.Core.Decoders.Nisasport.Main
{
    internal class BasketBallDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and mutated by each Decode call, so every caller gets the same instance and
        /// sees values that later packets change.
        /// </summary>
        private readonly Basketball _sport;

        public BasketBallDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            // Bit 0x20 of byte 0 set gives 'R', clear gives 'S'. Bit 0x02 set gives horn 'H',
            // clear gives a blank.
            _sport.InternalClockStatus = (packet[0] & 0x20) != 0 ? 'R' : 'S';
            _sport.Horn = (packet[0] & 0x02) != 0 ? 'H' : ' ';

            // Any other byte 1 value updates only EventId, the clock status and the horn.
            switch (packet[1])
            {
                case 0x80:
                    // A packet that fails the check writes nothing in this branch, yet the object
                    // is still returned with its earlier values.
                    if (CorrectPacket(packet))
                    {
                        // A blank byte 8 selects the short layout: bytes 5-7 are seconds tens,
                        // seconds ones and tenths, and the minutes are blanked. Otherwise bytes
                        // 5-8 form mm:ss and ClockTenthsSecond is left unchanged.
                        if (Bcd(packet[8], 0) == ' ')
                        {
                            _sport.ClockMode = '.';
                            _sport.ClockMinutesTens = ' ';
                            _sport.ClockMinutesOnes = ' ';
                            _sport.ClockSecondTens = Bcd(packet[5], 0);
                            _sport.ClockSecondOnes = Bcd(packet[6], 0);
                            _sport.ClockTenthsSecond = Bcd(packet[7], 0);
                        }
                        else
                        {
                            _sport.ClockMode = ':';
                            _sport.ClockMinutesTens = Bcd(packet[5], 0);
                            _sport.ClockMinutesOnes = Bcd(packet[6], 0);
                            _sport.ClockSecondTens = Bcd(packet[7], 0);
                            _sport.ClockSecondOnes = Bcd(packet[8], 0);
                        }
                        _sport.ShotClockSecondTens = Bcd(packet[12], 0);
                        _sport.ShotClockSecondOnes = Bcd(packet[13], 0);
                        // A blank byte 4 means the home score has at most two digits. If byte 3 is
                        // also blank, byte 2 alone becomes the ones digit. For example, bytes 2-4
                        // reading '7', blank, blank give tens ' ' and ones '7'. Otherwise bytes 2
                        // and 3 are the tens and ones.
                        if (Bcd(packet[4], 0) == ' ')
                        {
                            _sport.HomeScoreHundreds = ' ';
                            _sport.HomeScoreTens = Bcd(packet[3], 0) == ' ' ? ' ' : Bcd(packet[2], 0);
                            _sport.HomeScoreOnes = Bcd(packet[3], 0) == ' ' ? Bcd(packet[2], 0) : Bcd(packet[3], 0);
                        }
                        else
                        {
                            _sport.HomeScoreHundreds = Bcd(packet[2], 0);
                            _sport.HomeScoreTens = Bcd(packet[3], 0);
                            _sport.HomeScoreOnes = Bcd(packet[4], 0);
                        }
                        _sport.GuestScoreHundreds = Bcd(packet[9], 0);
                        _sport.GuestScoreTens = Bcd(packet[10], 0);
                        // The ones digits are written only when their Bcd selector-1 value
                        // matches: '0' for the guest score, '1' for both foul counts. Otherwise
                        // the previous digit is kept. The foul tens are always blank.
                        _sport.GuestScoreOnes = Bcd(packet[11], 1) == '0' ? Bcd(packet[11], 0) : _sport.GuestScoreOnes;
                        _sport.HomeFoulTens = ' ';
                        _sport.HomeFoulOnes = Bcd(packet[14], 1) == '1' ? Bcd(packet[14], 0) : _sport.HomeFoulOnes;
                        _sport.GuestFoulTens = ' ';
                        _sport.GuestFoulOnes = Bcd(packet[17], 1) == '1' ? Bcd(packet[17], 0) : _sport.GuestFoulOnes;
                        // A low nibble of 0x0f marks a blank timeout count; otherwise the low three
                        // bits hold the count.
                        _sport.HomeTimeouts = (packet[15] & 0x0f) == 0x0f ? ' ' : Bcd((byte)(packet[15] & 0x07), 0);
                        // For example, 0x1B has a low nibble of 0x0B, not 0x0F, so the value 0x1B
                        // & 0x07 = 0x03 is passed to Bcd.
                        _sport.GuestTimeouts = (packet[16] & 0x0f) == 0x0f ? ' ' : Bcd((byte)(packet[16] & 0x07), 0);
                    }
                    break;
                case 0xA0:
                    // The period changes only when byte 5's selector-1 value is '2'; otherwise the
                    // earlier period stays.
                    _sport.Period = Bcd(packet[5], 1) == '2' ? Bcd(packet[5], 0) : _sport.Period;
                    break;
            }
            return _sport;
        }

        /// <summary>
        /// Accepts a packet only if all seven tests pass. The tests check tag values on bytes 2-13
        /// and require the upper four bits of byte 13 to be zero. The non-short-circuit &amp;
        /// evaluates every test. A packet shorter than 14 bytes throws IndexOutOfRangeException
        /// here, and Decode itself reads up to byte 17.
        /// </summary>
        private bool CorrectPacket(byte[] packet)
        {
            bool result1 = Bcd(packet[6], 1) == '1' && Bcd(packet[7], 1) == '0';
            // 0x7F on bytes 5, 8 and 12 (byte 12 also 0x1F) is accepted in place of a digit, since
            // these positions may be blank.
            bool result2 = packet[5] == 0x7F || Bcd(packet[5], 1) == '0';
            bool result3 = packet[8] == 0x7F || Bcd(packet[8], 1) == '1';
            bool result4 = packet[12] == 0x7F || packet[12] == 0x1F || Bcd(packet[12], 1) == '0';
            bool result5 = (packet[13] & 0xF0) == ((byte)0);
            bool result6 = Bcd(packet[2], 1) == '0' && Bcd(packet[3], 1) == '0' && Bcd(packet[4], 1) == '0';
            bool result7 = Bcd(packet[9], 1) == '0' && Bcd(packet[10], 1) == '0' && Bcd(packet[11], 1) == '0';
            return result1 & result2 & result3 & result4 & result5 & result6 & result7;
        }
    }
}
