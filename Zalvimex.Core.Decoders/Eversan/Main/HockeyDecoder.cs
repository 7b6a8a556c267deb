/*
 * Runs the shared hockey decoding, blanks the minutes-tens place of all four penalty clocks again
 * for 0x83 packets, and returns the held HockeyLacrosse object, which other packet types leave
 * unchanged apart from EventId.
 */
using Zalvimex.Core.Decoders.Eversan.Common;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class HockeyDecoder: EversanHockeyBaseDecoder, IDecoder
    {
        public Contracts.Sport Decode(byte[] packet)
        {
            DecodeHockey(packet);

            if (packet[0] == 0x83)
            {
                SportType.HomePenaltyPlayer1ClockMinutesTens = ' ';
                SportType.HomePenaltyPlayer2ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer1ClockMinutesTens = ' ';
                SportType.GuestPenaltyPlayer2ClockMinutesTens = ' ';
            }

            return SportType;
        }
    }
}
