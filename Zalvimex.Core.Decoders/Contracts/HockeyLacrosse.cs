/*
 * Holds one hockey or lacrosse scoreboard state as single characters, mostly one per display
 * digit, and lays them into fixed slots of a character buffer. Most two-digit values are kept as
 * tens and ones chars, and read-only properties join them into strings. ParseToSbData calls
 * SetSbData, then SetClock, and then writes each field to its own index; positions 10, 17, 28 and
 * 93 to 118 are not written by this class. SwapTeamInformation returns a copy with home and guest
 * values exchanged; the instance it is called on is not changed.
 */
namespace Zalvimex.Core.Decoders.Contracts
{
    public class HockeyLacrosse : Sport
    {

        /// <summary>
        /// Scores are kept as separate digit chars; HomeScore and GuestScore join them, and
        /// ParseToSbData writes the joined string into two slots.
        /// </summary>
        public char HomeScoreTens { get; set; }
        public char HomeScoreOnes { get; set; }

        public char GuestScoreTens { get; set; }
        public char GuestScoreOnes { get; set; }


        /// <summary>
        /// Each side has three penalty slots, each made of two player-number chars and four clock
        /// chars. ParseToSbData writes these six chars next to each other, for example 47 to 52 for
        /// home player 1.
        /// </summary>
        public char HomePenaltyPlayer1Tens { get; set; }
        public char HomePenaltyPlayer1Ones { get; set; }

        public char HomePenaltyPlayer1ClockMinutesTens { get; set; }
        public char HomePenaltyPlayer1ClockMinutesOnes { get; set; }
        public char HomePenaltyPlayer1ClockSecondTens { get; set; }
        public char HomePenaltyPlayer1ClockSecondOnes { get; set; }


        public char HomePenaltyPlayer2Tens { get; set; }
        public char HomePenaltyPlayer2Ones { get; set; }
        public char HomePenaltyPlayer2ClockMinutesTens { get; set; }
        public char HomePenaltyPlayer2ClockMinutesOnes { get; set; }
        public char HomePenaltyPlayer2ClockSecondTens { get; set; }
        public char HomePenaltyPlayer2ClockSecondOnes { get; set; }

        public char HomePenaltyPlayer3Tens { get; set; }
        public char HomePenaltyPlayer3Ones { get; set; }
        public char HomePenaltyPlayer3ClockMinutesTens { get; set; }
        public char HomePenaltyPlayer3ClockMinutesOnes { get; set; }
        public char HomePenaltyPlayer3ClockSecondTens { get; set; }
        public char HomePenaltyPlayer3ClockSecondOnes { get; set; }


        public char GuestPenaltyPlayer1Tens { get; set; }
        public char GuestPenaltyPlayer1Ones { get; set; }

        public char GuestPenaltyPlayer1ClockMinutesTens { get; set; }
        public char GuestPenaltyPlayer1ClockMinutesOnes { get; set; }

        public char GuestPenaltyPlayer1ClockSecondTens { get; set; }
        public char GuestPenaltyPlayer1ClockSecondOnes { get; set; }

        public char GuestPenaltyPlayer2Tens { get; set; }
        public char GuestPenaltyPlayer2Ones { get; set; }
        public char GuestPenaltyPlayer2ClockMinutesTens { get; set; }
        public char GuestPenaltyPlayer2ClockMinutesOnes { get; set; }
        public char GuestPenaltyPlayer2ClockSecondTens { get; set; }
        public char GuestPenaltyPlayer2ClockSecondOnes { get; set; }

        public char GuestPenaltyPlayer3Tens { get; set; }
        public char GuestPenaltyPlayer3Ones { get; set; }

        public char GuestPenaltyPlayer3ClockMinutesTens { get; set; }
        public char GuestPenaltyPlayer3ClockMinutesOnes { get; set; }

        public char GuestPenaltyPlayer3ClockSecondTens { get; set; }
        public char GuestPenaltyPlayer3ClockSecondOnes { get; set; }


        /// <summary>
        /// Shots-on-goal digits; HomeShotsOnGoal and GuestShotsOnGoal join each pair into a string.
        /// </summary>
        public char HomeShotOnGoalTens { get; set; }

        public char HomeShotOnGoalOnes { get; set; }

        public char GuestShotOnGoalTens { get; set; }
        public char GuestShotOnGoalOnes { get; set; }

        public char ShotClockTens { get; set; }
        public char ShotClockOnes { get; set; }
        /// <summary>
        /// A space here means no tenths digit was given, and ShotClock then shows ".0".
        /// </summary>
        public char ShotClockTenthsSecond { get; set; }

        public string ShotClock
        {
            get
            {
                // Example: tens '2', ones '4' and tenths ' ' give "24.0", while tenths '5' gives
                // "24.5".
                if (this.ShotClockTenthsSecond == ' ')
                {
                    return $"{ ShotClockTens }{ ShotClockOnes }.0";
                }

                return $"{ ShotClockTens }{ ShotClockOnes }.{ ShotClockTenthsSecond }";
            }
        }

        public string HomeScore
        {
            get
            {
                // Each char is inserted as it is, so an unset field contributes its default '\0'
                // rather than a space. For example, tens ' ' and ones '7' give " 7".
                return $"{ HomeScoreTens }{ HomeScoreOnes }";
            }
        }
        /// <summary>
        /// Single-char goal flag, written at index 13, just after the two home score slots.
        /// </summary>
        public char HomeGoal { get; set; }
        public string GuestScore
        {
            get
            {
                return $"{ GuestScoreTens }{ GuestScoreOnes }";
            }
        }
        public char GuestGoal { get; set; }

        public char HomeTimeOut { get; set; }
        public char GuestTimeOut { get; set; }


        /// <summary>
        /// Pop-up values are strings rather than chars, and each is passed to
        /// InsertDataFromEndToStart with a two-slot range.
        /// </summary>
        public string HomePlayerPopUp { get; set; }
        public string GuestPlayerPopUp { get; set; }


        public string HomeShotsOnGoal
        {
            get
            {
                return $"{ HomeShotOnGoalTens }{ HomeShotOnGoalOnes }";
            }
        }
        public string GuestShotsOnGoal
        {
            get
            {
                return $"{ GuestShotOnGoalTens }{ GuestShotOnGoalOnes }";
            }
        }

        /// <summary>
        /// Period and Horn are single chars, written at 29 and 30; SwapTeamInformation leaves both
        /// unchanged.
        /// </summary>
        public char Period { get; set; }

        public char Horn { get; set; }

        public string HomePenaltyPlayer1
        {
            get
            {
                return $"{ HomePenaltyPlayer1Tens }{ HomePenaltyPlayer1Ones }";
            }
        }
        /// <summary>
        /// BuildNormalClock receives the four clock chars in the order minutes tens, minutes ones,
        /// seconds tens, seconds ones. ParseToSbData does not use this string; it writes the four
        /// chars one by one.
        /// </summary>
        public string HomePenaltyPlayer1Clock
        {
            get
            {
                return this.BuildNormalClock(this.HomePenaltyPlayer1ClockMinutesTens, 
                                             this.HomePenaltyPlayer1ClockMinutesOnes,
                                             this.HomePenaltyPlayer1ClockSecondTens,
                                             this.HomePenaltyPlayer1ClockSecondOnes);
            }
        }
        public string HomePenaltyPlayer2
        {
            get
            {
                return $"{ HomePenaltyPlayer2Tens }{ HomePenaltyPlayer2Ones }";
            }
        }

        public string HomePenaltyPlayer2Clock
        {
            get
            {
                return this.BuildNormalClock(this.HomePenaltyPlayer2ClockMinutesTens,
                                             this.HomePenaltyPlayer2ClockMinutesOnes,
                                             this.HomePenaltyPlayer2ClockSecondTens,
                                             this.HomePenaltyPlayer2ClockSecondOnes);
            }
        }

        public string HomePenaltyPlayer3
        {
            get
            {
                return $"{ HomePenaltyPlayer3Tens }{ HomePenaltyPlayer3Ones }";
            }
        }
        public string HomePenaltyPlayer3Clock
        {
            get
            {
                return this.BuildNormalClock(this.HomePenaltyPlayer3ClockMinutesTens,
                                             this.HomePenaltyPlayer3ClockMinutesOnes,
                                             this.HomePenaltyPlayer3ClockSecondTens,
                                             this.HomePenaltyPlayer3ClockSecondOnes);
            }
        }

        public string GuestPenaltyPlayer1
        {
            get
            {
                return $"{ GuestPenaltyPlayer1Tens }{ GuestPenaltyPlayer1Ones }";
            }
        }
        public string GuestPenaltyPlayer1Clock
        {
            get
            {
                return this.BuildNormalClock(this.GuestPenaltyPlayer1ClockMinutesTens,
                                             this.GuestPenaltyPlayer1ClockMinutesOnes,
                                             this.GuestPenaltyPlayer1ClockSecondTens,
                                             this.GuestPenaltyPlayer1ClockSecondOnes);
            }
        }

        public string GuestPenaltyPlayer2
        {
            get
            {
                return $"{ GuestPenaltyPlayer2Tens }{ GuestPenaltyPlayer2Ones }";
            }
        }
        public string GuestPenaltyPlayer2Clock
        {
            get
            {
                return this.BuildNormalClock(this.GuestPenaltyPlayer2ClockMinutesTens,
                                             this.GuestPenaltyPlayer2ClockMinutesOnes,
                                             this.GuestPenaltyPlayer2ClockSecondTens,
                                             this.GuestPenaltyPlayer2ClockSecondOnes);
            }
        }

        public string GuestPenaltyPlayer3
        {
            get
            {
                return $"{ GuestPenaltyPlayer3Tens }{ GuestPenaltyPlayer3Ones }";
            }
        }
        public string GuestPenaltyPlayer3Clock
        {
            get
            {
                return this.BuildNormalClock(this.GuestPenaltyPlayer3ClockMinutesTens,
                                             this.GuestPenaltyPlayer3ClockMinutesOnes,
                                             this.GuestPenaltyPlayer3ClockSecondTens,
                                             this.GuestPenaltyPlayer3ClockSecondOnes);
            }
        }

        /// <summary>
        /// Timeouts remaining are one char per side, written at 83 to 86 with full timeouts before
        /// partial ones.
        /// </summary>
        public char HomeFullTimeoutsRemaining { get; set; }
        public char GuestFullTimeoutsRemaining { get; set; }

        public char HomePartialTimeoutsRemaining { get; set; }
        public char GuestPartialTimeoutsRemaining { get; set; }


        /// <summary>
        /// Saves are strings, each passed to InsertDataFromEndToStart with a two-slot range (87–88
        /// and 89–90).
        /// </summary>
        public string HomeSaves { get; set; }
        public string GuestSaves { get; set; }

        /// <summary>
        /// Possession markers. SwapTeamInformation treats '&lt;' on the home side and '&gt;' on the
        /// guest side as meaning possession.
        /// </summary>
        public char HomePossession { get; set; }
        public char GuestPossession { get; set; }

        /// <summary>
        /// Two penalty-type chars per penalty slot, written as twelve consecutive positions from
        /// 119 to 130, home players first.
        /// </summary>
        public char HomePlayer1PenaltyType1 { get; set; }
        public char HomePlayer1PenaltyType2 { get; set; }

        public char HomePlayer2PenaltyType1 { get; set; }
        public char HomePlayer2PenaltyType2 { get; set; }

        public char HomePlayer3PenaltyType1 { get; set; }
        public char HomePlayer3PenaltyType2 { get; set; }

        public char GuestPlayer1PenaltyType1 { get; set; }
        public char GuestPlayer1PenaltyType2 { get; set; }

        public char GuestPlayer2PenaltyType1 { get; set; }
        public char GuestPlayer2PenaltyType2 { get; set; }

        public char GuestPlayer3PenaltyType1 { get; set; }
        public char GuestPlayer3PenaltyType2 { get; set; }

        /// <summary>
        /// Passes only the two shot clock digits to GetRunningPlayClock, so the tenths char plays
        /// no part in the result. For example, '2' and '4' are passed as "24".
        /// </summary>
        protected override int GetPlayClock()
        {
            return this.GetRunningPlayClock($"{ ShotClockTens }{ ShotClockOnes }"); 
        }

        /// <summary>
        /// Fills the buffer for this sport and returns it. Each field has a fixed index or index
        /// range, so moving a call or changing an index changes where the value appears.
        /// </summary>
        public override char[] ParseToSbData()
        {
            // SetSbData and SetClock run before any field is written. The field writes below
            // target indices from 8 upward, and this method writes nothing below index 8 itself.
            this.SetSbData();
            this.SetClock();

            // Only the two whole-second shot clock digits are written. ShotClockTenthsSecond is
            // not placed in the buffer.
            this.InsertCharData(ShotClockTens, 8);
            this.InsertCharData(ShotClockOnes, 9);

            // Each score takes two slots, with its goal flag directly after it: home uses 11–13
            // and guest uses 14–16.
            this.InsertDataFromEndToStart(HomeScore, 11, 12);
            this.InsertCharData(HomeGoal, 13);
            this.InsertDataFromEndToStart(GuestScore, 14, 15);
            this.InsertCharData(GuestGoal, 16);

            this.InsertCharData(HomeTimeOut, 18);
            this.InsertCharData(GuestTimeOut, 19);

            this.InsertDataFromEndToStart(HomePlayerPopUp, 20, 21);
            this.InsertDataFromEndToStart(GuestPlayerPopUp, 22, 23);

            this.InsertDataFromEndToStart(HomeShotsOnGoal, 24, 25);
            this.InsertDataFromEndToStart(GuestShotsOnGoal, 26, 27);

            this.InsertCharData(Period, 29);

            this.InsertCharData(Horn, 30);

            // Team names get eight slots each (31–38 and 39–46), through InsertData rather than
            // InsertDataFromEndToStart.
            this.InsertData(HomeTeamName, 31, 38);
            this.InsertData(GuestTeamName, 39, 46);

            // Each penalty block takes six consecutive slots: the player number first, then
            // minutes tens, minutes ones, seconds tens and seconds ones. The three home blocks
            // fill 47–64 and the three guest blocks fill 65–82.
            this.InsertDataFromEndToStart(HomePenaltyPlayer1, 47, 48);
            this.InsertCharData(HomePenaltyPlayer1ClockMinutesTens, 49);
            this.InsertCharData(HomePenaltyPlayer1ClockMinutesOnes, 50);
            this.InsertCharData(HomePenaltyPlayer1ClockSecondTens, 51);
            this.InsertCharData(HomePenaltyPlayer1ClockSecondOnes, 52);

            this.InsertDataFromEndToStart(HomePenaltyPlayer2, 53, 54);
            this.InsertCharData(HomePenaltyPlayer2ClockMinutesTens, 55);
            this.InsertCharData(HomePenaltyPlayer2ClockMinutesOnes, 56);
            this.InsertCharData(HomePenaltyPlayer2ClockSecondTens, 57);
            this.InsertCharData(HomePenaltyPlayer2ClockSecondOnes, 58);

            this.InsertDataFromEndToStart(HomePenaltyPlayer3, 59, 60);
            this.InsertCharData(HomePenaltyPlayer3ClockMinutesTens, 61);
            this.InsertCharData(HomePenaltyPlayer3ClockMinutesOnes, 62);
            this.InsertCharData(HomePenaltyPlayer3ClockSecondTens, 63);
            this.InsertCharData(HomePenaltyPlayer3ClockSecondOnes, 64);

            this.InsertDataFromEndToStart(GuestPenaltyPlayer1, 65, 66);
            this.InsertCharData(GuestPenaltyPlayer1ClockMinutesTens, 67);
            this.InsertCharData(GuestPenaltyPlayer1ClockMinutesOnes, 68);
            this.InsertCharData(GuestPenaltyPlayer1ClockSecondTens, 69);
            this.InsertCharData(GuestPenaltyPlayer1ClockSecondOnes, 70);

            this.InsertDataFromEndToStart(GuestPenaltyPlayer2, 71, 72);
            this.InsertCharData(GuestPenaltyPlayer2ClockMinutesTens, 73);
            this.InsertCharData(GuestPenaltyPlayer2ClockMinutesOnes, 74);
            this.InsertCharData(GuestPenaltyPlayer2ClockSecondTens, 75);
            this.InsertCharData(GuestPenaltyPlayer2ClockSecondOnes, 76);

            this.InsertDataFromEndToStart(GuestPenaltyPlayer3, 77, 78);
            this.InsertCharData(GuestPenaltyPlayer3ClockMinutesTens, 79);
            this.InsertCharData(GuestPenaltyPlayer3ClockMinutesOnes, 80);
            this.InsertCharData(GuestPenaltyPlayer3ClockSecondTens, 81);
            this.InsertCharData(GuestPenaltyPlayer3ClockSecondOnes, 82);

            this.InsertCharData(HomeFullTimeoutsRemaining, 83);
            this.InsertCharData(GuestFullTimeoutsRemaining, 84);

            this.InsertCharData(HomePartialTimeoutsRemaining, 85);
            this.InsertCharData(GuestPartialTimeoutsRemaining, 86);

            // Saves take 87–90 and possession takes 91–92, which is the last of the contiguous
            // range before the gap up to 118.
            this.InsertDataFromEndToStart(HomeSaves, 87, 88);
            this.InsertDataFromEndToStart(GuestSaves, 89, 90);

            this.InsertCharData(HomePossession, 91);
            this.InsertCharData(GuestPossession, 92);

            // Penalty types start at 119, so indices 93 to 118 are left as SetSbData and SetClock
            // left them.
            this.InsertCharData(HomePlayer1PenaltyType1, 119);
            this.InsertCharData(HomePlayer1PenaltyType2, 120);

            this.InsertCharData(HomePlayer2PenaltyType1, 121);
            this.InsertCharData(HomePlayer2PenaltyType2, 122);

            this.InsertCharData(HomePlayer3PenaltyType1, 123);
            this.InsertCharData(HomePlayer3PenaltyType2, 124);

            this.InsertCharData(GuestPlayer1PenaltyType1, 125);
            this.InsertCharData(GuestPlayer1PenaltyType2, 126);

            this.InsertCharData(GuestPlayer2PenaltyType1, 127);
            this.InsertCharData(GuestPlayer2PenaltyType2, 128);

            this.InsertCharData(GuestPlayer3PenaltyType1, 129);
            this.InsertCharData(GuestPlayer3PenaltyType2, 130);


            return this._sbdata;

        }


        /// <summary>
        /// Returns a new object with every home/guest pair exchanged, used where the two sides'
        /// positions need to be reversed. Period, Horn, the shot clock digits and inherited clock
        /// fields are copied unchanged from the clone.
        /// </summary>
        public override Sport SwapTeamInformation()
        {
            // MemberwiseClone copies every field first, so anything not reassigned below keeps its
            // current value. All writes go to the copy, so the original stays intact.
            var sport = (HockeyLacrosse)this.MemberwiseClone();

            // Every assignment reads from this and writes to sport, so the second half of each
            // pair never sees a value that has already been swapped.
            sport.GuestScoreTens = this.HomeScoreTens;
            sport.HomeScoreTens = this.GuestScoreTens;

            sport.GuestScoreOnes = this.HomeScoreOnes;
            sport.HomeScoreOnes = this.GuestScoreOnes;

            // Possession is mirrored, not just swapped, because the arrow chars point toward one
            // side. A home '<' becomes a guest '>' with home cleared, and a guest '>' becomes a
            // home '<' with guest cleared. If home is '<', the first branch wins even when guest
            // is '>' as well. With neither marker set, both values stay as cloned.
            if (this.HomePossession == '<')
            {
                sport.GuestPossession = '>';
                sport.HomePossession = ' ';
            }
            else if (this.GuestPossession == '>')
            {
                sport.GuestPossession = ' ';
                sport.HomePossession = '<';
            }

            // Goal flags, timeouts, pop-ups and shot-on-goal digits are exchanged directly, with
            // no change to the characters.
            sport.GuestGoal = this.HomeGoal;
            sport.HomeGoal = this.GuestGoal;

            sport.GuestTimeOut = this.HomeTimeOut;
            sport.HomeTimeOut = this.GuestTimeOut;


            sport.GuestPlayerPopUp = this.HomePlayerPopUp;
            sport.HomePlayerPopUp = this.GuestPlayerPopUp;


            sport.GuestShotOnGoalTens = this.HomeShotOnGoalTens;
            sport.HomeShotOnGoalTens = this.GuestShotOnGoalTens;

            sport.GuestShotOnGoalOnes = this.HomeShotOnGoalOnes;
            sport.HomeShotOnGoalOnes = this.GuestShotOnGoalOnes;


            // Team names are swapped as string references.
            sport.GuestTeamName = this.HomeTeamName;
            sport.HomeTeamName = this.GuestTeamName;


            // Each penalty slot is moved as a whole, including the number and all four clock
            // chars, so home player 1 becomes guest player 1 and so on. This keeps each clock with
            // its own player.
            sport.GuestPenaltyPlayer1Tens = this.HomePenaltyPlayer1Tens;
            sport.HomePenaltyPlayer1Tens = this.GuestPenaltyPlayer1Tens;

            sport.GuestPenaltyPlayer1Ones = this.HomePenaltyPlayer1Ones;
            sport.HomePenaltyPlayer1Ones = this.GuestPenaltyPlayer1Ones;

            sport.GuestPenaltyPlayer1ClockMinutesTens = this.HomePenaltyPlayer1ClockMinutesTens;
            sport.HomePenaltyPlayer1ClockMinutesTens = this.GuestPenaltyPlayer1ClockMinutesTens;

            sport.GuestPenaltyPlayer1ClockMinutesOnes = this.HomePenaltyPlayer1ClockMinutesOnes;
            sport.HomePenaltyPlayer1ClockMinutesOnes = this.GuestPenaltyPlayer1ClockMinutesOnes;

            sport.GuestPenaltyPlayer1ClockSecondTens = this.HomePenaltyPlayer1ClockSecondTens;
            sport.HomePenaltyPlayer1ClockSecondTens = this.GuestPenaltyPlayer1ClockSecondTens;

            sport.GuestPenaltyPlayer1ClockSecondOnes = this.HomePenaltyPlayer1ClockSecondOnes;
            sport.HomePenaltyPlayer1ClockSecondOnes = this.GuestPenaltyPlayer1ClockSecondOnes;

            sport.GuestPenaltyPlayer2Tens = this.HomePenaltyPlayer2Tens;
            sport.HomePenaltyPlayer2Tens = this.GuestPenaltyPlayer2Tens;

            sport.GuestPenaltyPlayer2Ones = this.HomePenaltyPlayer2Ones;
            sport.HomePenaltyPlayer2Ones = this.GuestPenaltyPlayer2Ones;

            sport.GuestPenaltyPlayer2ClockMinutesTens = this.HomePenaltyPlayer2ClockMinutesTens;
            sport.HomePenaltyPlayer2ClockMinutesTens = this.GuestPenaltyPlayer2ClockMinutesTens;

            sport.GuestPenaltyPlayer2ClockMinutesOnes = this.HomePenaltyPlayer2ClockMinutesOnes;
            sport.HomePenaltyPlayer2ClockMinutesOnes = this.GuestPenaltyPlayer2ClockMinutesOnes;

            sport.GuestPenaltyPlayer2ClockSecondTens = this.HomePenaltyPlayer2ClockSecondTens;
            sport.HomePenaltyPlayer2ClockSecondTens = this.GuestPenaltyPlayer2ClockSecondTens;

            sport.GuestPenaltyPlayer2ClockSecondOnes = this.HomePenaltyPlayer2ClockSecondOnes;
            sport.HomePenaltyPlayer2ClockSecondOnes = this.GuestPenaltyPlayer2ClockSecondOnes;

            sport.GuestPenaltyPlayer3Tens = this.HomePenaltyPlayer3Tens;
            sport.HomePenaltyPlayer3Tens = this.GuestPenaltyPlayer3Tens;

            sport.GuestPenaltyPlayer3Ones = this.HomePenaltyPlayer3Ones;
            sport.HomePenaltyPlayer3Ones = this.GuestPenaltyPlayer3Ones;

            sport.GuestPenaltyPlayer3ClockMinutesTens = this.HomePenaltyPlayer3ClockMinutesTens;
            sport.HomePenaltyPlayer3ClockMinutesTens = this.GuestPenaltyPlayer3ClockMinutesTens;

            sport.GuestPenaltyPlayer3ClockMinutesOnes = this.HomePenaltyPlayer3ClockMinutesOnes;
            sport.HomePenaltyPlayer3ClockMinutesOnes = this.GuestPenaltyPlayer3ClockMinutesOnes;

            sport.GuestPenaltyPlayer3ClockSecondTens = this.HomePenaltyPlayer3ClockSecondTens;
            sport.HomePenaltyPlayer3ClockSecondTens = this.GuestPenaltyPlayer3ClockSecondTens;

            sport.GuestPenaltyPlayer3ClockSecondOnes = this.HomePenaltyPlayer3ClockSecondOnes;
            sport.HomePenaltyPlayer3ClockSecondOnes = this.GuestPenaltyPlayer3ClockSecondOnes;


            // Remaining timeouts and saves are swapped per side, keeping the full and partial
            // counts separate.
            sport.GuestFullTimeoutsRemaining = this.HomeFullTimeoutsRemaining;
            sport.HomeFullTimeoutsRemaining = this.GuestFullTimeoutsRemaining;

            sport.GuestPartialTimeoutsRemaining = this.HomePartialTimeoutsRemaining;
            sport.HomePartialTimeoutsRemaining = this.GuestPartialTimeoutsRemaining;

            sport.GuestSaves = this.HomeSaves;
            sport.HomeSaves = this.GuestSaves;

            // Penalty types follow their player slot, matching the swap of number and clock above.
            sport.GuestPlayer1PenaltyType1 = this.HomePlayer1PenaltyType1;
            sport.HomePlayer1PenaltyType1 = this.GuestPlayer1PenaltyType1;

            sport.GuestPlayer1PenaltyType2 = this.HomePlayer1PenaltyType2;
            sport.HomePlayer1PenaltyType2 = this.GuestPlayer1PenaltyType2;

            sport.GuestPlayer2PenaltyType1 = this.HomePlayer2PenaltyType1;
            sport.HomePlayer2PenaltyType1 = this.GuestPlayer2PenaltyType1;

            sport.GuestPlayer2PenaltyType2 = this.HomePlayer2PenaltyType2;
            sport.HomePlayer2PenaltyType2 = this.GuestPlayer2PenaltyType2;

            sport.GuestPlayer3PenaltyType1 = this.HomePlayer3PenaltyType1;
            sport.HomePlayer3PenaltyType1 = this.GuestPlayer3PenaltyType1;

            sport.GuestPlayer3PenaltyType2 = this.HomePlayer3PenaltyType2;
            sport.HomePlayer3PenaltyType2 = this.GuestPlayer3PenaltyType2;

            return sport;
        }


    }
}
