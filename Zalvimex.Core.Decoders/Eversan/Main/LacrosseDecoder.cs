/*
 * Decodes lacrosse packets into a HockeyLacrosse object using the clock layout that starts at byte
 * 5; the type byte decides where the scores and period sit.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class LacrosseDecoder: EversanDecoderBase<HockeyLacrosse>, IDecoder
    {
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Lacrosse;

            switch (packet[0])
            {
                // Type 0x01 layout: home score at bytes 10–11, guest score at 12–13, period at 14.
                case 1:
                   SetClockLacrosseAndSoccer(packet);
                    SportType.HomeScoreTens = EversanAscii(packet[10]);
                    SportType.HomeScoreOnes = EversanAscii(packet[11]);
                    SportType.GuestScoreTens = EversanAscii(packet[12]);
                    SportType.GuestScoreOnes = EversanAscii(packet[13]);
                    SportType.Period = EversanAscii(packet[14]);
                    break;
                // Type 0x87 layout moves the period to byte 10 and places guest (11–12) before
                // home (16–17); other types change only EventId.
                case 0x87:
                    SetClockLacrosseAndSoccer(packet);
                    SportType.HomeScoreTens = EversanAscii(packet[16]);
                    SportType.HomeScoreOnes = EversanAscii(packet[17]);
                    SportType.GuestScoreTens = EversanAscii(packet[11]);
                    SportType.GuestScoreOnes = EversanAscii(packet[12]);
                    SportType.Period = EversanAscii(packet[10]);
                    break;
            }

            return SportType;
        }
    }
}
