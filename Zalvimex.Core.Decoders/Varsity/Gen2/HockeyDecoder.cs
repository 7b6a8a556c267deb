/*
 * Decodes hockey packets into an inherited HockeyLacrosse object by the command byte at offset 5.
 * Command 0x00 sets scores, shots on goal, possession and period, 0x01 is handed to SetClocks and
 * 0x06 to SetTeamNames. The play-clock VarsityClock receives PlayClock as its callback, and
 * PlayClock fills the shot-clock digits and pushes the object to ClockChangedSubject.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal class HockeyDecoder : AutoClockDecoderBase<HockeyLacrosse>
    {
        public HockeyDecoder()
        {
            _mainClock = new VarsityClock(MainClock, RoundTime);
            _playClock = new VarsityClock(PlayClock);
        }

        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Hockey;
            switch (packet[5])
            {
                case 0x00:  // Scorebug
                    Sport.HomeScoreTens = Dec3(packet[11], 1).BlankZero();
                    Sport.HomeScoreOnes = Dec3(packet[11], 0);
                    Sport.GuestScoreTens = Dec3(packet[12], 1).BlankZero();
                    Sport.GuestScoreOnes = Dec3(packet[12], 0);
                    // The shot-on-goal tens digits skip BlankZero, so a leading zero is kept,
                    // unlike the scores above.
                    Sport.HomeShotOnGoalTens = Dec(packet[13], 1);
                    Sport.HomeShotOnGoalOnes = Dec(packet[13], 0);
                    Sport.GuestShotOnGoalTens = Dec(packet[14], 1);
                    Sport.GuestShotOnGoalOnes = Dec(packet[14], 0);
                    // A possession arrow appears only when its byte equals exactly 1.
                    if (packet[15] == 1)
                        Sport.HomePossession = '<';
                    else
                        Sport.HomePossession = ' ';
                    if (packet[16] == 1)
                        Sport.GuestPossession = '>';
                    else
                        Sport.GuestPossession = ' ';
                    Sport.Period = Dec(packet[17], 0);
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
        /// Uses characters 2 and 3 of the clock text, so ts needs at least four entries.
        /// </summary>
        protected override void PlayClock(char[] ts)
        {
            Sport.ShotClockTens = ts[2];
            Sport.ShotClockOnes = ts[3];
            ClockChangedSubject.OnNext(Sport);
        }
    }
}
