/*
 * Decodes Swiss Timing water polo packets. 'D' updates the clock, scores, period, timeouts and
 * shot clock, 'N' sets both team names, and any other type returns the object unchanged.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.SwissTiming.Main
{
    public class WaterPoloDecoder : SwissTimingDecoderBase<WaterPolo>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.WaterPolo;

            switch (packet[1])
            {
                case 0x44: //D
                    SetClock(packet);   
                    SportType.HomeScoreTens = Ascii(packet[8]);
                    SportType.HomeScoreOnes = Ascii(packet[9]); //10
                    SportType.GuestScoreTens = Ascii(packet[11]);
                    SportType.GuestScoreOnes = Ascii(packet[12]); //13
                    SportType.Period = Ascii(packet[17]);

                    // An incoming value exactly one below the stored timeout count is ignored, and
                    // the old count is kept; any other value replaces it. Example: with '3'
                    // stored, an incoming '2' keeps '3', while an incoming '1' stores '1'.
                    SportType.HomeTimeouts = Ascii(packet[15]) == SportType.HomeTimeouts - 1 ? SportType.HomeTimeouts : Ascii(packet[15]);
                    SportType.GuestTimeouts = Ascii(packet[16]) == SportType.GuestTimeouts - 1 ? SportType.GuestTimeouts : Ascii(packet[16]); //18
                    SportType.ShotClockTens = Ascii(packet[23]);
                    SportType.ShotClockOnes = Ascii(packet[24]);//25
                    break;

                case 0x4E: //N
                    SetName(SportType, packet, HomePacketIndex);
                    SetName(SportType, packet, VisitorPacketIndex);
                    break;
            }

            return SportType;
        }
    }
}
