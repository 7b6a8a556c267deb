/*
 * Reads football packets into one Football object but acts only on packet ID 0x0b; any other ID
 * leaves the data fields unchanged apart from EventId and ClockMode.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Runtime.ExceptionServices;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    internal class Football1600Decoder : DecoderBase<Football>, IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {

            Sport.EventId = EventType.Football;
            var packetID = packet[0];
            var packetlen = packet[1] + 5;
            // The clock mode is forced to ':' on every call, so this decoder always fills minutes
            // and seconds and never sets tenths.
            Sport.ClockMode = ':';
            switch (packetID)
            {
                case 0x0b:
                    {
                        if (packetlen > (5 + 1)) Sport.ClockMinutesTens = DecoderCommon.Digit(packet[5]);
                        if (packetlen > (5 + 2)) Sport.ClockMinutesOnes = DecoderCommon.Digit(packet[6]);
                        if (packetlen > (5 + 3)) Sport.ClockSecondTens = DecoderCommon.Digit(packet[7]);
                        if (packetlen > (5 + 4)) Sport.ClockSecondOnes = DecoderCommon.Digit(packet[8]);

                        // Scores and down come from bytes 15 to 19, and bytes 9 to 14 are skipped.
                        // Example: packet[1] = 12 gives packetlen 17, which is enough for the home
                        // score tens digit at byte 15 but not the ones digit.
                        if (packetlen > (5 + 11)) Sport.HomeScoreTens = DecoderCommon.Digit(packet[15]);
                        if (packetlen > (5 + 12)) Sport.HomeScoreOnes = DecoderCommon.Digit(packet[16]);
                        if (packetlen > (5 + 13)) Sport.GuestScoreTens = DecoderCommon.Digit(packet[17]);
                        if (packetlen > (5 + 14)) Sport.GuestScoreOnes = DecoderCommon.Digit(packet[18]);
                        if (packetlen > (5 + 15)) Sport.Down = DecoderCommon.Digit(packet[19]);

                        break;
                    }
            }
            return Sport;
        }
    }
}
