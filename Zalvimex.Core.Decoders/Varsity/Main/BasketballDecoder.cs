/*
 * Decodes main-format Varsity basketball packets into a shared Basketball entity. Decode hands
 * each packet to the base SetClocks, which sends clock types to the two VarsityClock objects and
 * every other type to SetData. The main clock is built with MainClock and RoundTime, the play
 * clock with only PlayClock, and both of those methods publish the entity on ClockChangedSubject.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Varsity.Main
{
    class BasketballDecoder : AutoClockDecoderBase<Basketball>
    {
        public BasketballDecoder()
        {
            // Both clocks must be created here because the base SetClocks uses them without a null
            // check.
            _mainClock = new VarsityClock(MainClock, RoundTime);
            _playClock = new VarsityClock(PlayClock);
        }

        /// <summary>
        /// Returns the same entity for every packet, whatever its type.
        /// </summary>
        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Basketball;

            SetClocks(packet, SetData);

            return Sport;
        }

        private void SetData(byte[] packet, int len, byte typ)
        {

            // Uses the same layout as the baseball decoder: data runs from byte 2 to len − 2, and
            // the type rises by one per byte, so one packet fills consecutive fields starting at
            // typ.
            for (var i = 2; i < len - 1; i++)
            {
                var b = packet[i];
                switch (typ)
                {
                    case 0:
                        // Scores take three digit positions from one byte, and fouls take two,
                        // through the four-argument Dec.
                        Sport.HomeScoreHundreds = Dec(b, 2, 3, true);
                        Sport.HomeScoreTens = Dec(b, 1, 3, true);
                        Sport.HomeScoreOnes = Dec(b, 0, 3, true);
                        break;
                    case 1:
                        Sport.GuestScoreHundreds = Dec(b, 2, 3, true);
                        Sport.GuestScoreTens = Dec(b, 1, 3, true);
                        Sport.GuestScoreOnes = Dec(b, 0, 3, true);
                        break;
                    case 2:
                        Sport.HomeFoulTens = Dec(b, 1, 2, true);
                        Sport.HomeFoulOnes = Dec(b, 0, 2, true);
                        break;
                    case 3:
                        Sport.GuestFoulTens = Dec(b, 1, 2, true);
                        Sport.GuestFoulOnes = Dec(b, 0, 2, true);
                        break;
                    case 4:
                        // Bit 0 set gives possession to home ('<') and clear gives it to guest
                        // ('>'), so exactly one arrow shows.
                        if ((b & 0x01) > 0)
                        {
                            Sport.HomePossession = '<';
                            Sport.GuestPossession = ' ';
                        }
                        else
                        {
                            Sport.HomePossession = ' ';
                            Sport.GuestPossession = '>';
                        }
                        break;
                    // Codes 5, 7, 8 and 47 to 49 are consumed without effect, and codes 11 to 44
                    // have no case. All of them still advance the type.
                    case 5:
                        break;
                    case 6:
                        Sport.Period = Dec(b, 0);
                        break;
                    case 7:
                        break;
                    case 8:
                        break;
                    case 9:
                        // A digit of '1' shows the bonus as 'B', and anything else blanks it.
                        // Codes 50 and 51 do the same for the double bonus.
                        if (Dec(b, 0) == '1')
                        {
                            Sport.HomeBonus = 'B';
                        }
                        else
                        {
                            Sport.HomeBonus = ' ';
                        }
                        break;
                    case 10:
                        if (Dec(b, 0) == '1')
                        {
                            Sport.GuestBonus = 'B';
                        }
                        else
                        {
                            Sport.GuestBonus = ' ';
                        }
                        break;
                    case 45:
                        Sport.HomeTimeouts = Dec(b, 0);
                        break;
                    case 46:
                        Sport.GuestTimeouts = Dec(b, 0);
                        break;
                    case 47:
                        break;
                    case 48:
                        break;
                    case 49:
                        break;
                    case 50:
                        if (Dec(b, 0) == '1')
                        {
                            Sport.HomeDoubleBonus = 'B';
                        }
                        else
                        {
                            Sport.HomeDoubleBonus = ' ';
                        }
                        break;
                    case 51:
                        if (Dec(b, 0) == '1')
                        {
                            Sport.GuestDoubleBonus = 'B';
                        }
                        else
                        {
                            Sport.GuestDoubleBonus = ' ';
                        }
                        break;
                }
                typ++;
            }
        }

        protected override void PlayClock(char[] ts)
        {
            // Only the seconds digits at positions 2 and 3 are used for the shot clock.
            Sport.ShotClockSecondTens = ts[2];
            Sport.ShotClockSecondOnes = ts[3];
            ClockChangedSubject.OnNext(Sport);
        }
    }
}
