/*
 * Decodes Bodet basketball messages, each of which fills only part of one reused Basketball
 * object. A numeric message type read from bytes 1 and 2 chooses a case, and that case copies the
 * characters it carries into the matching fields. Fields that a message does not touch keep their
 * earlier values, so the full scoreboard builds up over a series of messages, and each call
 * returns the same object.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Bodet.Main
{
    internal class BasketballDecoder : DecoderCommon,
        IDecoder, System.IDisposable
    {
        private readonly Basketball _sport;

        public BasketballDecoder()
        {
            _sport = new Basketball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;
            // The text at bytes 1 to 2, parsed by Util.StringToInt, is the message type that each
            // case matches.
            switch (Util.StringToInt(Util.Concat(packet, 1, 2)))
            {
                case 18: //a9 1d 18 00 15 37 38 38 31 35 36 37 38 38 33 33 32 46 33 31 34 34
                    // When byte 7 is 'D' the clock digits stay as they were, while the status,
                    // horn, period and timeouts below still update.
                    if (Ascii(packet[7]) != 'D') // 'D' Display off
                    {

                        _sport.ClockMode = ':';
                        _sport.ClockMinutesTens = Ascii(packet[5]);
                        _sport.ClockMinutesOnes = Ascii(packet[6]);
                        _sport.ClockSecondTens = Ascii(packet[7]);
                        _sport.ClockSecondOnes = Ascii(packet[8]);
                        _sport.ClockTenthsSecond = '0'; // the clock only shows seconds and tenth seconds with a dot
                    }

                    // Bit 0x02 of byte 3 gives clock status 'R' when clear and 'S' when set; bit
                    // 0x04 set gives horn 'H'.
                    if ((packet[3] & 0x02) == 0)
                        _sport.InternalClockStatus = 'R';
                    else
                        _sport.InternalClockStatus = 'S';
                    if ((packet[3] & 0x04) == 0)
                        _sport.Horn = ' ';
                    else
                        _sport.Horn = 'H';
                    _sport.Period = Ascii(packet[13]);
                    _sport.HomeTimeouts = Ascii(packet[9]);
                    _sport.GuestTimeouts = Ascii(packet[10]);
                    // Full timeouts take the same bytes 9 and 10 as timeouts.
                    _sport.HomeFullTimeouts = Ascii(packet[9]);
                    _sport.GuestFullTimeouts = Ascii(packet[10]);
                    break;


                case 50: //30 05 32 6a 50 34 33 34
                    // Byte 3 must equal 0x90 exactly, not just contain a bit. Then bytes 4 and 5
                    // are ones and tenths with tens forced to '0'; any other value makes them tens
                    // and ones with blank tenths.
                    if (packet[3] == 0x90) // show .4, e.g 90 (dot on MSB)
                    {
                        _sport.ShotClockSecondTens = '0';
                        _sport.ShotClockSecondOnes = Ascii(packet[4]);
                        _sport.ShotClockTenthsSecond = Ascii(packet[5]);
                    }
                    else
                    {
                        _sport.ShotClockSecondTens = Ascii(packet[4]);
                        _sport.ShotClockSecondOnes = Ascii(packet[5]);
                        _sport.ShotClockTenthsSecond = ' ';
                    }
                    if ((packet[3] & 0x02) == 0)
                        _sport.PlayClockStatusInternal = 'R';
                    else
                        _sport.PlayClockStatusInternal = 'S';
                    break;


                case 30: //p12 31 34 30 38 32 30 34 35
                    // The score text at bytes 4 to 6 is parsed, then formatted right-aligned in
                    // three places with "###", which prints nothing for zero: 7 gives "  7", 123
                    // gives "123" and 0 gives three spaces. A value above 999 gives four
                    // characters, and only the first three are used.
                    var homeScore = string.Format("{0,3:###}", Util.StringToInt(Util.Concat(packet, 4, 6).Trim())).ToCharArray();
                    _sport.HomeScoreHundreds = homeScore[0];
                    _sport.HomeScoreTens = homeScore[1];
                    _sport.HomeScoreOnes = homeScore[2];

                    var guestScore = string.Format("{0,3:###}", Util.StringToInt(Util.Concat(packet, 7, 9).Trim())).ToCharArray();
                    _sport.GuestScoreHundreds = guestScore[0];
                    _sport.GuestScoreTens = guestScore[1];
                    _sport.GuestScoreOnes = guestScore[2];
                    break;


                case 31: //q31 39 06 01 02 00 4c
                    // Team fouls are at bytes 5 and 7, the fouling player's number is at bytes 8
                    // and 9, and that player's foul count is at byte 10.
                    _sport.HomeFoulOnes = Ascii(packet[5]);
                    _sport.GuestFoulOnes = Ascii(packet[7]);
                    _sport.FoulPlayerTens = Ascii(packet[8]);
                    _sport.FoulPlayerOnes = Ascii(packet[9]);
                    _sport.FoulPlayerNumberOfFouls = Ascii(packet[10]);
                    break;

                case 36://  $ 06 24 24 30 31 30 30 37 34  see 06 read .0 as sec with no min. Display was 1:06 same as 35 so we use this one.
                    // Seconds-and-tenths clock: minutes are forced to '0', and bytes 3, 4 and 5
                    // give seconds tens, seconds ones and tenths.
                    _sport.ClockMode = '.';
                    _sport.ClockMinutesTens = '0';
                    _sport.ClockMinutesOnes = '0';
                    _sport.ClockSecondTens = Ascii(packet[3]);
                    _sport.ClockSecondOnes = Ascii(packet[4]);
                    _sport.ClockTenthsSecond = Ascii(packet[5]);
                    break;

                case 98:
                    // Name messages 98 and 99 hand the packet to the shared helpers, with Ascii as
                    // the byte converter and 3 as the start index.
                    DecoderCommon.SetHomeName(_sport, packet, p => Ascii(p), 3);
                    break;
                case 99:
                    DecoderCommon.SetVisitorName(_sport, packet, p => Ascii(p), 3);
                    break;

                // These types are accepted and change nothing, so they never reach the default
                // branch.
                case 19:
                    break;
                case 32:
                    break;
                case 33:
                    break;
                case 34:
                    break;

                default:
                    // Any other type number blanks both possession indicators.
                    _sport.GuestPossession = ' ';
                    _sport.HomePossession = ' ';
                    break;


            }
            return _sport;
        }
    }
}
