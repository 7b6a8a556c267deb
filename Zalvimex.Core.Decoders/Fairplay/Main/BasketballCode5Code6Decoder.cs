/*
 * Turns raw scoreboard packets into updates on one Basketball object, choosing which bytes to read
 * from the packet-type byte at index 1. Values come from the inherited Bcd helper, called with
 * selector 1 or 0 on one byte, or from single-bit tests on status bytes 10 and 11. The same object
 * is updated and returned on every call, so state builds up. Clock, shot clock and rosters arrive
 * in different packet types, and each keeps its last value until a packet of its own type replaces
 * it.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class BasketballCode5Code6Decoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and never replaced, so every Decode call returns this same instance, and a
        /// result held from an earlier call changes with later packets.
        /// </summary>
        private readonly Basketball _sport;

        public BasketballCode5Code6Decoder()
        {
            _sport = new Basketball();
        }

        /// <summary>
        /// Needs a non-null packet of at least 2 bytes. Type 0xC1 needs at least 8 bytes, 0x81
        /// needs 17, and 0xB1 or 0xB4 need 25, otherwise indexing throws. An unmatched type byte
        /// changes nothing but EventId and still returns the object.
        /// </summary>
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            switch (packet[1])
            {
                // Shot-clock packet: reads byte 7 alone and leaves every other field as it was.
                case 0xC1:
                    _sport.ShotClockSecondTens = Bcd(packet[7], 1);
                    _sport.ShotClockSecondOnes = Bcd(packet[7], 0);
                    break;

                // Home roster: player n takes its number from byte 3+n, its points from byte 11+n
                // and its fouls from byte 19+n using selector 0 only, so player 3 reads bytes 6,
                // 14 and 22. Number and points join the selector 1 and selector 0 results into
                // two-character strings.
                case 0xB1:
                    _sport.HomePlayer1 = string.Format("{0}{1}", Bcd(packet[4], 1), Bcd(packet[4], 0));
                    _sport.HomePlayer1FoulNumber = Bcd(packet[20], 0);
                    _sport.HomePlayer1Points = string.Format("{0}{1}", Bcd(packet[12], 1), Bcd(packet[12], 0));
                    _sport.HomePlayer2 = string.Format("{0}{1}", Bcd(packet[5], 1), Bcd(packet[5], 0));
                    _sport.HomePlayer2FoulNumber = Bcd(packet[21], 0);
                    _sport.HomePlayer2Points = string.Format("{0}{1}", Bcd(packet[13], 1), Bcd(packet[13], 0));
                    _sport.HomePlayer3 = string.Format("{0}{1}", Bcd(packet[6], 1), Bcd(packet[6], 0));
                    _sport.HomePlayer3FoulNumber = Bcd(packet[22], 0);
                    _sport.HomePlayer3Points = string.Format("{0}{1}", Bcd(packet[14], 1), Bcd(packet[14], 0));
                    _sport.HomePlayer4 = string.Format("{0}{1}", Bcd(packet[7], 1), Bcd(packet[7], 0));
                    _sport.HomePlayer4FoulNumber = Bcd(packet[23], 0);
                    _sport.HomePlayer4Points = string.Format("{0}{1}", Bcd(packet[15], 1), Bcd(packet[15], 0));
                    _sport.HomePlayer5 = string.Format("{0}{1}", Bcd(packet[8], 1), Bcd(packet[8], 0));
                    _sport.HomePlayer5FoulNumber = Bcd(packet[24], 0);
                    _sport.HomePlayer5Points = string.Format("{0}{1}", Bcd(packet[16], 1), Bcd(packet[16], 0));
                    break;

                // Guest roster, with the same byte layout as the home one.
                case 0xB4:
                    _sport.GuestPlayer1 = string.Format("{0}{1}", Bcd(packet[4], 1), Bcd(packet[4], 0));
                    _sport.GuestPlayer1FoulNumber = Bcd(packet[20], 0);
                    _sport.GuestPlayer1Points = string.Format("{0}{1}", Bcd(packet[12], 1), Bcd(packet[12], 0));
                    _sport.GuestPlayer2 = string.Format("{0}{1}", Bcd(packet[5], 1), Bcd(packet[5], 0));
                    _sport.GuestPlayer2FoulNumber = Bcd(packet[21], 0);
                    _sport.GuestPlayer2Points = string.Format("{0}{1}", Bcd(packet[13], 1), Bcd(packet[13], 0));
                    _sport.GuestPlayer3 = string.Format("{0}{1}", Bcd(packet[6], 1), Bcd(packet[6], 0));
                    _sport.GuestPlayer3FoulNumber = Bcd(packet[22], 0);
                    _sport.GuestPlayer3Points = string.Format("{0}{1}", Bcd(packet[14], 1), Bcd(packet[14], 0));
                    _sport.GuestPlayer4 = string.Format("{0}{1}", Bcd(packet[7], 1), Bcd(packet[7], 0));
                    _sport.GuestPlayer4FoulNumber = Bcd(packet[23], 0);
                    _sport.GuestPlayer4Points = string.Format("{0}{1}", Bcd(packet[15], 1), Bcd(packet[15], 0));
                    _sport.GuestPlayer5 = string.Format("{0}{1}", Bcd(packet[8], 1), Bcd(packet[8], 0));
                    _sport.GuestPlayer5FoulNumber = Bcd(packet[24], 0);
                    _sport.GuestPlayer5Points = string.Format("{0}{1}", Bcd(packet[16], 1), Bcd(packet[16], 0));
                    break;

                case 0x81:
                    var ones = Bcd(packet[5], 0);

                    // Byte 5's selector-0 result picks the clock format. Anything but a space
                    // gives minutes:seconds from bytes 4 and 5, with tenths fixed at '0'. A space
                    // gives seconds.tenths, reading the seconds from byte 4 and zeroing both
                    // minute digits.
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

                    // The hundreds digit is only ever blank or '1'. With byte 10 = 0x2A, 0x2A &
                    // 0x30 = 0x20 gives home '1', while 0x2A & 0xC0 = 0 leaves the guest hundreds
                    // blank.
                    _sport.HomeScoreHundreds = (packet[10] & 0x30) == 0x00 ? ' ' : '1';
                    _sport.HomeScoreTens = Bcd(packet[6], 1);
                    _sport.HomeScoreOnes = Bcd(packet[6], 0);
                    _sport.HomeTimeouts = Bcd(packet[16], 1);
                    _sport.GuestTimeouts = Bcd(packet[16], 0);

                    _sport.GuestScoreHundreds = (packet[10] & 0xC0) == 0x00 ? ' ' : '1';
                    _sport.GuestScoreTens = Bcd(packet[7], 1);
                    _sport.GuestScoreOnes = Bcd(packet[7], 0);

                    // Both bits of mask 0x30 must be set, so byte 11 = 0x10 leaves the horn blank.
                    _sport.Horn = (packet[11] & 0x30) != 0x30 ? ' ' : 'H';

                    // With the same 0x2A, bit 0x02 sets home possession '<' and bit 0x08 sets home
                    // bonus 'B', while guest bits 0x01 and 0x04 stay clear and give blanks.
                    _sport.HomePossession = (packet[10] & 0x02) == 0x00 ? ' ' : '<';
                    _sport.GuestPossession = (packet[10] & 0x01) == 0x00 ? ' ' : '>';

                    _sport.HomeBonus = (packet[10] & 0x08) == 0x00 ? ' ' : 'B';
                    _sport.GuestBonus = (packet[10] & 0x04) == 0x00 ? ' ' : 'B';

                    _sport.HomeFoulTens = Bcd(packet[12], 1);
                    _sport.HomeFoulOnes = Bcd(packet[12], 0);
                    _sport.GuestFoulTens = Bcd(packet[13], 1);
                    _sport.GuestFoulOnes = Bcd(packet[13], 0);
                    _sport.FoulPlayerTens = Bcd(packet[14], 1);
                    _sport.FoulPlayerOnes = Bcd(packet[14], 0);
                    _sport.FoulPlayerNumberOfFouls = Bcd(packet[15], 0);
                    _sport.Period = Bcd(packet[8], 0);
                    break;
            }

            return _sport;
        }
    }
}
