/*
 * Decodes one LGR basketball packet framed by LGRProtocol into a Basketball instance that the
 * decoder keeps and returns on every call. Byte 1 names the message type and decides which fields
 * the fixed byte positions fill. 'i' sets the game clock with the shot or timeout clock, '2' both
 * scores, '3' fouls, timeouts and period, and '*' the possession arrow. Any other type, and any
 * field a type does not touch, keeps the value from earlier packets.
 */
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.LGR.Main
{
    internal class BasketballDecoder : DecoderCommon, IDecoder
    {
        private readonly Basketball _sport;

        public BasketballDecoder() => _sport = new Basketball();

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Basketball;

            // Byte 0 is the 0x02 start byte that LGRProtocol copies in, so the type sits at byte
            // 1.
            switch (packet[1])
            {
                case 0x69: //i
                    // Minutes are shown only when the tens digit is at least '0' and either
                    // digit is above '0'; otherwise the clock switches to seconds and tenths.
                    if (packet[2] >= 0x30 && (packet[2] > 0x30 || packet[3] > 0x30))
                    {
                        _sport.ClockMinutesTens = Ascii(packet[2]);
                        _sport.ClockMinutesOnes = Ascii(packet[3]);
                        _sport.ClockSecondTens = Ascii(packet[4]);
                        _sport.ClockSecondOnes = Ascii(packet[5]);
                        _sport.ClockMode = ':';
                        _sport.ClockTenthsSecond = '0';

                    }
                    else
                    {
                        _sport.ClockMinutesTens = '0';
                        _sport.ClockMinutesOnes = '0';
                        _sport.ClockSecondTens = Ascii(packet[4]);
                        _sport.ClockSecondOnes = Ascii(packet[5]);
                        _sport.ClockTenthsSecond = Ascii(packet[6]);
                        _sport.ClockMode = '.';
                    }

                    // A 'T' in byte 10 sends bytes 7 and 8 to the timeout clock and leaves the
                    // shot clock and internal status as they were. Any other byte 10 is stored as
                    // the internal clock status, and bytes 7 and 8 become the shot clock. An 'i'
                    // packet must hold at least 11 bytes.
                    if (packet[10] == 0x54)  // T
                    {
                        _sport.TimeoutClockSecondTens = Ascii(packet[7]);
                        _sport.TimeoutClockSecondOnes = Ascii(packet[8]);
                    }
                    else
                    {
                        _sport.InternalClockStatus = Ascii(packet[10]);
                        _sport.ShotClockSecondTens = Ascii(packet[7]);
                        _sport.ShotClockSecondOnes = Ascii(packet[8]);
                    }
                    break;

                case 0x32: //2
                    // Each score is three digit characters, home at bytes 2 to 4 and guest at
                    // bytes 5 to 7.
                    _sport.HomeScoreHundreds = Ascii(packet[2]);
                    _sport.HomeScoreTens = Ascii(packet[3]);
                    _sport.HomeScoreOnes = Ascii(packet[4]);
                    _sport.GuestScoreHundreds = Ascii(packet[5]);
                    _sport.GuestScoreTens = Ascii(packet[6]);
                    _sport.GuestScoreOnes = Ascii(packet[7]);
                    break;

                case 0x33: //3
                    _sport.HomeFoulTens = Ascii(packet[2]);
                    _sport.HomeFoulOnes = Ascii(packet[3]);
                    _sport.HomeTimeouts = LGRGetTImeOutCount(Ascii(packet[4]));
                    _sport.Period = Ascii(packet[5]);
                    _sport.GuestTimeouts = LGRGetTImeOutCount(Ascii(packet[6]));
                    _sport.GuestFoulTens = Ascii(packet[7]);
                    _sport.GuestFoulOnes = Ascii(packet[8]);
                    break;

                case 0x2A: //*
                    // Only byte 3 is read; a value other than '0', '1' or '2' keeps the current
                    // arrow.
                    if (packet[3] == 0x30)
                    {
                        _sport.GuestPossession = ' ';
                        _sport.HomePossession = ' ';
                    }
                    else if (packet[3] == 0x31)
                    {
                        _sport.HomePossession = '<';
                        _sport.GuestPossession = ' ';
                    }
                    else if (packet[3] == 0x32)
                    {
                        _sport.GuestPossession = '>';
                        _sport.HomePossession = ' ';
                    }
                    break;
            }
            return _sport;
        }

        /// <summary>
        /// Maps the raw timeout character to a count: '0' and '1' stay as they are, '3' becomes
        /// '2', '7' becomes '3', and anything else becomes a blank.
        /// </summary>
        private char LGRGetTImeOutCount(char timeoutVal)
        {
            switch (timeoutVal)
            {
                case '0':
                case '1':
                    return timeoutVal;
                case '3':
                    return '2';
                case '7':
                    return '3';
                default: return ' ';
            }
        }
    }
}
