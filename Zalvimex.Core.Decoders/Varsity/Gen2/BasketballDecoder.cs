/*
 * Decodes basketball packets into the inherited Sport object, choosing the work by the command
 * byte at offset 5. Command 0x00 updates scores, fouls, possession, period, bonus and timeouts,
 * 0x01 goes to SetClocks and 0x06 goes to SetTeamNames; any other value returns the object
 * unchanged. The constructor gives the main VarsityClock the MainClock and RoundTime callbacks and
 * gives the play clock this class's PlayClock, which writes the shot-clock characters and
 * publishes the object on ClockChangedSubject.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal class BasketballDecoder : AutoClockDecoderBase<Basketball>
    {
        public BasketballDecoder()
        {
            _mainClock = new VarsityClock(MainClock, RoundTime);
            _playClock = new VarsityClock(PlayClock);
        }

        public override Sport Decode(byte[] packet)
        {
            // Section 5 Basketball
            Sport.EventId = Utilities.EventType.Basketball;
            switch (packet[5])
            {
                // Scorebug
                case 0x00:
                    Sport.HomeScoreHundreds = Dec3(packet[11], 2).BlankZero();
                    // The tens digit is passed through BlankZero only when the hundreds digit is
                    // blank. When a hundreds digit is present, the tens digit is kept as decoded,
                    // so a zero between two shown digits is not blanked.
                    if (Sport.HomeScoreHundreds == ' ')
                    {
                        Sport.HomeScoreTens = Dec3(packet[11], 1).BlankZero();
                    }
                    else
                    {
                        Sport.HomeScoreTens = Dec3(packet[11], 1);
                    }
                    Sport.HomeScoreOnes = Dec3(packet[11], 0);
                    Sport.GuestScoreHundreds = Dec3(packet[12], 2).BlankZero();
                    if (Sport.GuestScoreHundreds == ' ')
                    {
                        Sport.GuestScoreTens = Dec3(packet[12], 1).BlankZero();
                    }
                    else
                    {
                        Sport.GuestScoreTens = Dec3(packet[12], 1);
                    }
                    Sport.GuestScoreOnes = Dec3(packet[12], 0);
                    Sport.HomeFoulTens = Dec(packet[13], 1).BlankZero();
                    Sport.HomeFoulOnes = Dec(packet[13], 0);
                    Sport.GuestFoulTens = Dec(packet[14], 1).BlankZero();
                    Sport.GuestFoulOnes = Dec(packet[14], 0);
                    // Each possession byte counts only when it is exactly 1; any other value
                    // clears the arrow.
                    if (packet[15] == 1)
                        Sport.HomePossession = '<';
                    else
                        Sport.HomePossession = ' ';
                    if (packet[16] == 1)
                        Sport.GuestPossession = '>';
                    else
                        Sport.GuestPossession = ' ';
                    Sport.Period = Dec(packet[17], 0);
                    if (packet[27] == 1)
                    {
                        Sport.HomeBonus = 'B';
                    }
                    else
                    {
                        Sport.HomeBonus = ' ';
                    }
                    if (packet[28] == 1)
                    {
                        Sport.GuestBonus = 'B';
                    }
                    else
                    {
                        Sport.GuestBonus = ' ';
                    }
                    // The timeouts and double-bonus flags sit past offset 62, so a scorebug packet
                    // must be at least 70 bytes long to reach offset 69.
                    Sport.HomeTimeouts = Dec(packet[63], 0);
                    Sport.GuestTimeouts = Dec(packet[64], 0);
                    if (packet[68] == 1)
                    {
                        Sport.HomeDoubleBonus = 'B';
                    }
                    else
                    {
                        Sport.HomeDoubleBonus = ' ';
                    }
                    if (packet[69] == 1)
                    {
                        Sport.GuestDoubleBonus = 'B';
                    }
                    else
                    {
                        Sport.GuestDoubleBonus = ' ';
                    }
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
        /// Only characters 2 and 3 of the clock text are used, so ts must hold at least four
        /// characters. The whole Sport object is pushed to subscribers after each update.
        /// </summary>
        protected override void PlayClock(char[] ts)
        {
            Sport.ShotClockSecondTens = ts[2];
            Sport.ShotClockSecondOnes = ts[3];
            ClockChangedSubject.OnNext(Sport);
        }
    }
}
