/*
 * Decodes subcode 0x0C packets into baseball runs, inning, balls, strikes, outs and the top/bottom
 * indicator, reading fixed byte positions with no length check. Other subcodes only set EventId.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Baseball5601Decoder : DecoderBase<BaseballSoftball>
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

            if (subCode == 0x0C)
            {
                // Guest runs come from bytes 11 and 12, after the home runs at bytes 9 and 10.
                Sport.GuestRunTens = DecoderCommon.Digit(packet[11]);
                Sport.GuestRunOnes = DecoderCommon.Digit(packet[12]);
                Sport.HomeRunTens = DecoderCommon.Digit(packet[9]);
                Sport.HomeRunOnes = DecoderCommon.Digit(packet[10]);
                Sport.InningTens = ' ';
                // Inning (byte 18) and outs (byte 19) are passed as integers by turning each digit
                // char into a string and parsing it. The helper runs before InningOnes and Outs
                // are stored, so Sport still holds the previous values during the call.
                var inningOut = DecoderCommon.TopBottomInning(Sport, Util.StringToInt(DecoderCommon.Digit(packet[18]).ToString()), Util.StringToInt(DecoderCommon.Digit(packet[19]).ToString()));
                // Any result other than 'T' or 'B' leaves the indicator fields as they were.
                if (inningOut == 'T')
                {
                    Sport.TopBottomInning = 'T';
                    Sport.TopOfInning = '.';
                    Sport.BottomOfInning = ' ';
                }

                if (inningOut == 'B')
                {
                    Sport.TopBottomInning = 'B';
                    Sport.TopOfInning = ' ';
                    Sport.BottomOfInning = '.';
                }
                Sport.InningOnes = DecoderCommon.Digit(packet[18]);
                Sport.Balls = DecoderCommon.Digit(packet[14]);
                Sport.Strikes = DecoderCommon.Digit(packet[16]);
                Sport.Outs = DecoderCommon.Digit(packet[19]);
            }
            return Sport;
        }
    }
}
