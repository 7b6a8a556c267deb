/*
 * Decodes football packets into the inherited Sport object by the command byte at offset 5.
 * Command 0x00 updates score, possession, quarter, down, distance, ball position and timeouts,
 * 0x01 goes to SetClocks and 0x06 goes to SetTeamNames. The play-clock VarsityClock is given
 * PlayClock as its callback, and PlayClock fills the play-clock digits and publishes the object.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal class FootballDecoder : AutoClockDecoderBase<Football>
    {
        public FootballDecoder()
        {
            _mainClock = new VarsityClock(MainClock, RoundTime);
            _playClock = new VarsityClock(PlayClock);
        }

        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Football;
            switch (packet[5])
            {
                case 0x00:  // Scorebug
                    Sport.HomeScoreTens = Dec3(packet[11], 1).BlankZero();
                    Sport.HomeScoreOnes = Dec3(packet[11], 0);
                    Sport.GuestScoreTens = Dec3(packet[12], 1).BlankZero();
                    Sport.GuestScoreOnes = Dec3(packet[12], 0);
                    if (packet[15] == 1)
                        Sport.HomePossession = '<';
                    else
                        Sport.HomePossession = ' ';
                    if (packet[16] == 1)
                        Sport.GuestPossession = '>';
                    else
                        Sport.GuestPossession = ' ';
                    Sport.Quarter = Dec(packet[17], 0);
                    Sport.Down = Dec(packet[27], 0);
                    // Unlike the score, the to-go and ball-on tens digits are not passed through
                    // BlankZero, so a leading zero stays visible.
                    Sport.ToGoTens = Dec(packet[28], 1);
                    Sport.ToGoOnes = Dec(packet[28], 0);
                    Sport.BallOnTens = Dec(packet[29], 1);
                    Sport.BallOnOnes = Dec(packet[29], 0);
                    Sport.HomeTimeouts = Dec(packet[30], 0);
                    Sport.GuestTimeouts = Dec(packet[31], 0);
                    break;
                 case 0x01:  //Clock
                    SetClocks(packet);
                    break;

                // Big (old) format
                case 0x06:   // Teams
                    SetTeamNames(packet);
                    break;
            }

            return Sport;
        }

        /// <summary>
        /// Takes characters 2 and 3 of the clock text, so ts needs at least four entries.
        /// </summary>
        protected override void PlayClock(char[] ts)
        {
            Sport.PlayClockTens = ts[2];
            Sport.PlayClockOnes = ts[3];
            ClockChangedSubject.OnNext(Sport);
        }
    }
}
