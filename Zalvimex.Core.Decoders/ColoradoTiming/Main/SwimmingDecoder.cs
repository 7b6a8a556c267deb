/*
 * Keeps one SwimmingDetail with a race clock and eight lanes of split, place, time and finish
 * flag, and updates it from Colorado Timing swimming messages. The two-character type at bytes 1
 * and 2 picks the handler: RE resets everything, SR sets the race clock, ST records a lane split
 * and FT records a lane finish; any other type changes nothing. Lane data goes through four
 * setters that map lane numbers 1 to 8 onto numbered properties. Each call returns the same
 * object, so values persist until a later message or a reset replaces them.
 */
using System;
using System.Text;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ColoradoTiming.Main
{
    internal class SwimmingDecoder : DecoderCommon,
        IDecoder, System.IDisposable
    {
        private readonly SwimmingDetail _sport;

        public SwimmingDecoder()
        {
            _sport = new SwimmingDetail();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Swimming;

            // The packet needs at least three bytes, or GetString throws.
            var str = Encoding.UTF8.GetString(packet, 1, 2);

            switch (str)
            {
                case "RE": // Reset packet
                    ResetValues();
                    break;

                case "SR":

                    // Minutes come from bytes 3 and 4, seconds from 6 and 7 and tenths from 9;
                    // bytes 5 and 8 are not read.
                    _sport.ClockMode = ':';
                    _sport.ClockMinutesTens = Ascii(packet[3]);
                    _sport.ClockMinutesOnes = Ascii(packet[4]);
                    _sport.ClockSecondTens = Ascii(packet[6]);
                    _sport.ClockSecondOnes = Ascii(packet[7]);
                    _sport.ClockTenthsSecond = Ascii(packet[9]);
                    break;

                case "ST":
                    // The lane number comes from the text at bytes 3 and 4; anything outside 1 to
                    // 8 ends the case without changing state.
                    var lane = Util.StringToInt(Util.Concat(packet, 3, 4));
                    if (lane <= 0 || lane >= 9) break;
                    // The split is bytes 7 and 8, the place is byte 6, and the lane time is seven
                    // characters taken from bytes 9 to 12 and 14 to 16, skipping byte 13.
                    SetSplit(lane, new string(new[] { Ascii(packet[7]), Ascii(packet[8]) }));
                    SetPlace(lane, Ascii(packet[6]));
                    SetClock(lane, new string(new[] { Ascii(packet[9]), Ascii(packet[10]), Ascii(packet[11]), Ascii(packet[12]), Ascii(packet[14]), Ascii(packet[15]),
                        Ascii(packet[16]) }));
                    break;

                case "FT":
                    // Finish messages use the same lane rule but read the time from bytes 7 to 10
                    // and 12 to 14, skipping byte 11. They leave the split as it was and set the
                    // finish flag to '.'.
                    int lane2 = Util.StringToInt(Util.Concat(packet, 3, 4));
                    if (lane2 > 0 && lane2 < 9)
                    {
                        SetPlace(lane2, Ascii(packet[6]));
                        SetClock(lane2, new string(new[] { Ascii(packet[7]), Ascii(packet[8]), Ascii(packet[9]), Ascii(packet[10]), Ascii(packet[12]), Ascii(packet[13]),
                            Ascii(packet[14]) }));
                        SetFinishFlag(lane2, '.');
                    }
                    break;
                default:
                    break;
            }

            return _sport;
        }

        /// <summary>
        /// Zeros the five race clock digits and blanks all eight lanes; ClockMode keeps its last
        /// value.
        /// </summary>
        private void ResetValues()
        {
            _sport.ClockMinutesTens = '0';
            _sport.ClockMinutesOnes = '0';
            _sport.ClockSecondTens = '0';
            _sport.ClockSecondOnes = '0';
            _sport.ClockTenthsSecond = '0';

            for (var lane = 1; lane <= 8; lane++)
            {
                SetSplit(lane, "");
                SetPlace(lane, ' ');
                SetClock(lane, "");
                SetFinishFlag(lane, ' ');
            }
        }

        /// <summary>
        /// Writes Clock1 to Clock8 by lane number; any other lane is ignored, as in the three
        /// setters below.
        /// </summary>
        private void SetClock(int lane, string value)
        {
            switch (lane)
            {
                case 1:
                    _sport.Clock1 = value;
                    break;
                case 2:
                    _sport.Clock2 = value;
                    break;
                case 3:
                    _sport.Clock3 = value;
                    break;
                case 4:
                    _sport.Clock4 = value;
                    break;
                case 5:
                    _sport.Clock5 = value;
                    break;
                case 6:
                    _sport.Clock6 = value;
                    break;
                case 7:
                    _sport.Clock7 = value;
                    break;
                case 8:
                    _sport.Clock8 = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// A space clears the flag and '.' is what finish messages write.
        /// </summary>
        private void SetFinishFlag(int lane, char value)
        {
            switch (lane)
            {
                case 1:
                    _sport.FinishFlag1 = value;
                    break;
                case 2:
                    _sport.FinishFlag2 = value;
                    break;
                case 3:
                    _sport.FinishFlag3 = value;
                    break;
                case 4:
                    _sport.FinishFlag4 = value;
                    break;
                case 5:
                    _sport.FinishFlag5 = value;
                    break;
                case 6:
                    _sport.FinishFlag6 = value;
                    break;
                case 7:
                    _sport.FinishFlag7 = value;
                    break;
                case 8:
                    _sport.FinishFlag8 = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ResetValues passes an empty string here to clear a lane's split.
        /// </summary>
        private void SetSplit(int lane, string value)
        {
            switch (lane)
            {
                case 1:
                    _sport.Split1 = value;
                    break;
                case 2:
                    _sport.Split2 = value;
                    break;
                case 3:
                    _sport.Split3 = value;
                    break;
                case 4:
                    _sport.Split4 = value;
                    break;
                case 5:
                    _sport.Split5 = value;
                    break;
                case 6:
                    _sport.Split6 = value;
                    break;
                case 7:
                    _sport.Split7 = value;
                    break;
                case 8:
                    _sport.Split8 = value;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Place is one character per lane, blanked to a space on reset.
        /// </summary>
        private void SetPlace(int lane, char value)
        {
            switch (lane)
            {
                case 1:
                    _sport.Place1 = value;
                    break;
                case 2:
                    _sport.Place2 = value;
                    break;
                case 3:
                    _sport.Place3 = value;
                    break;
                case 4:
                    _sport.Place4 = value;
                    break;
                case 5:
                    _sport.Place5 = value;
                    break;
                case 6:
                    _sport.Place6 = value;
                    break;
                case 7:
                    _sport.Place7 = value;
                    break;
                case 8:
                    _sport.Place8 = value;
                    break;
                default:
                    break;
            }
        }
    }
}
