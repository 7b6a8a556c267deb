/*
 * Decodes one packet format into the baseball state. Only subcode 0x3d is handled, giving balls,
 * strikes, outs, the inning ones digit and both run totals, followed by the top or bottom
 * indicator from a shared helper. Any other subcode returns Sport with only EventId written by
 * this call.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Baseball1600Decoder : DecoderBase<BaseballSoftball>
    {
        /// <summary>
        /// Decode packet
        /// </summary>
        /// <param name="packet">packet to apply Protocol</param>
        /// <returns>decoded object to be sent to mater</returns>
        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Baseball;
            var subCode = packet[0];
            // Byte 1 plus 5 is treated as the frame length, and a field at index i is read only
            // when length > i + 1. With packet[1] = 9 (length 14), balls at index 13 is skipped,
            // while the inning at index 9 and the runs at 5 to 8 are read.
            var length = packet[1] + 5;
            // Blank defaults: when the packet is too short, these blanks still overwrite Outs and
            // InningOnes at the end of the case.
            var inningOnes = ' ';
            var outs = ' ';
            switch (subCode)
            {
                case 0x3d:
                    if (length > 14)
                        Sport.Balls = DecoderCommon.DigitNB(packet[13]);
                    if (length > 15)
                        Sport.Strikes = DecoderCommon.DigitNB(packet[14]);
                    if (length > 16)
                        outs = DecoderCommon.DigitNB(packet[15]);
                    // This case clears InningTens on every call.
                    Sport.InningTens = ' ';
                    if (length > 10)
                        inningOnes = DecoderCommon.Digit(packet[9]);
                    if (length > 6)
                        Sport.GuestRunTens = DecoderCommon.Digit(packet[5]);
                    if (length > 7)
                        Sport.GuestRunOnes = DecoderCommon.Digit(packet[6]);
                    if (length > 8)
                        Sport.HomeRunTens = DecoderCommon.Digit(packet[7]);
                    if (length > 9)
                        Sport.HomeRunOnes = DecoderCommon.Digit(packet[8]);
                    // Outs and inning stay in locals until after this call, so the helper receives
                    // the new values as arguments while Sport still holds the previous ones. A
                    // blank result leaves the three indicator fields unchanged.
                    var topBottom = DecoderCommon.TopBottomInning(Sport, inningOnes, outs);
                    if (topBottom != ' ')
                        if (topBottom == 'T')
                        {
                            Sport.TopBottomInning = 'T';
                            Sport.TopOfInning = '.';
                            Sport.BottomOfInning = ' ';
                        }
                        else
                        {
                            Sport.TopBottomInning = 'B';
                            Sport.TopOfInning = ' ';
                            Sport.BottomOfInning = '.';
                        }
                    Sport.Outs = outs;
                    Sport.InningOnes = inningOnes;
                    break;
            }

            return Sport;
        }
    }
}
