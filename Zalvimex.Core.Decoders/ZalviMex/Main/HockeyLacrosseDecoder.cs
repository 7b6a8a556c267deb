/*
 * Fills a HockeyLacrosse object from fixed character positions of a packet, tagged as hockey or
 * lacrosse by the event type given at construction. The base class sets the clock first; then
 * scores, shots, names, penalties, timeouts, saves and possession are copied one char at a time or
 * as short strings. Penalties use a repeating six-character block for each of three home and three
 * guest players, plus two penalty-type chars per player near the end of the packet. The same
 * SportType instance is filled and returned on every call.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class HockeyLacrosseDecoder : ZalviMexDecoderBase<HockeyLacrosse>, IDecoder
  {
    private readonly EventType _eventType;
    /// <summary>
    /// Autodetect passes Hockey or Lacrosse; the value is written into EventId on each decode.
    /// </summary>
    public HockeyLacrosseDecoder(EventType eventType)
    {
      _eventType = eventType;
    }

    public Sport Decode(byte[] packet)
    {
      SportType.EventId = _eventType;
      var hockey = Util.Bytes2Chars(packet);
      SetClock(hockey);
      // Positions 6, 7, 10, 17 and 28 are not read in this layout.
      SportType.ShotClockTens = hockey[8];
      SportType.ShotClockOnes = hockey[9];
      SportType.HomeScoreTens = hockey[11];
      SportType.HomeScoreOnes = hockey[12];
      SportType.HomeGoal = hockey[13];
      SportType.GuestScoreTens = hockey[14];
      SportType.GuestScoreOnes = hockey[15];
      SportType.GuestGoal = hockey[16];
      SportType.HomeTimeOut = hockey[18];
      SportType.GuestTimeOut = hockey[19];
      // Pop-up player numbers are two-character strings joined from adjacent chars, for example
      // '0' and '9' give "09".
      SportType.HomePlayerPopUp = $"{hockey[20]}{hockey[21]}";
      SportType.GuestPlayerPopUp = $"{hockey[22]}{hockey[23]}";
      SportType.HomeShotOnGoalTens = hockey[24];
      SportType.HomeShotOnGoalOnes = hockey[25];
      SportType.GuestShotOnGoalTens = hockey[26];
      SportType.GuestShotOnGoalOnes = hockey[27];
      SportType.Period = hockey[29];
      SportType.Horn = hockey[30];
      SportType.HomeTeamName = GetStringValue(hockey, 31, 8);
      SportType.GuestTeamName = GetStringValue(hockey, 39, 8);
      // Each penalty block holds six chars: player tens and ones, clock minutes tens and ones, and
      // seconds tens and ones. Home blocks start at 47, 53 and 59, and guest blocks at 65, 71 and
      // 77; for example, home player 2 starts at 47 + 6 = 53.
      SportType.HomePenaltyPlayer1Tens = hockey[47];
      SportType.HomePenaltyPlayer1Ones = hockey[48];
      SportType.HomePenaltyPlayer1ClockMinutesTens = hockey[49];
      SportType.HomePenaltyPlayer1ClockMinutesOnes = hockey[50];
      SportType.HomePenaltyPlayer1ClockSecondTens = hockey[51];
      SportType.HomePenaltyPlayer1ClockSecondOnes = hockey[52];
      SportType.HomePenaltyPlayer2Tens = hockey[53];
      SportType.HomePenaltyPlayer2Ones = hockey[54];
      SportType.HomePenaltyPlayer2ClockMinutesTens = hockey[55];
      SportType.HomePenaltyPlayer2ClockMinutesOnes = hockey[56];
      SportType.HomePenaltyPlayer2ClockSecondTens = hockey[57];
      SportType.HomePenaltyPlayer2ClockSecondOnes = hockey[58];
      SportType.HomePenaltyPlayer3Tens = hockey[59];
      SportType.HomePenaltyPlayer3Ones = hockey[60];
      SportType.HomePenaltyPlayer3ClockMinutesTens = hockey[61];
      SportType.HomePenaltyPlayer3ClockMinutesOnes = hockey[62];
      SportType.HomePenaltyPlayer3ClockSecondTens = hockey[63];
      SportType.HomePenaltyPlayer3ClockSecondOnes = hockey[64];
      SportType.GuestPenaltyPlayer1Tens = hockey[65];
      SportType.GuestPenaltyPlayer1Ones = hockey[66];
      SportType.GuestPenaltyPlayer1ClockMinutesTens = hockey[67];
      SportType.GuestPenaltyPlayer1ClockMinutesOnes = hockey[68];
      SportType.GuestPenaltyPlayer1ClockSecondTens = hockey[69];
      SportType.GuestPenaltyPlayer1ClockSecondOnes = hockey[70];
      SportType.GuestPenaltyPlayer2Tens = hockey[71];
      SportType.GuestPenaltyPlayer2Ones = hockey[72];
      SportType.GuestPenaltyPlayer2ClockMinutesTens = hockey[73];
      SportType.GuestPenaltyPlayer2ClockMinutesOnes = hockey[74];
      SportType.GuestPenaltyPlayer2ClockSecondTens = hockey[75];
      SportType.GuestPenaltyPlayer2ClockSecondOnes = hockey[76];
      SportType.GuestPenaltyPlayer3Tens = hockey[77];
      SportType.GuestPenaltyPlayer3Ones = hockey[78];
      SportType.GuestPenaltyPlayer3ClockMinutesTens = hockey[79];
      SportType.GuestPenaltyPlayer3ClockMinutesOnes = hockey[80];
      SportType.GuestPenaltyPlayer3ClockSecondTens = hockey[81];
      SportType.GuestPenaltyPlayer3ClockSecondOnes = hockey[82];
      // Full and partial timeouts remaining alternate home and guest across 83–86.
      SportType.HomeFullTimeoutsRemaining = hockey[83];
      SportType.GuestFullTimeoutsRemaining = hockey[84];
      SportType.HomePartialTimeoutsRemaining = hockey[85];
      SportType.GuestPartialTimeoutsRemaining = hockey[86];
      SportType.HomeSaves = $"{hockey[87]}{hockey[88]}";
      SportType.GuestSaves = $"{hockey[89]}{hockey[90]}";
      SportType.HomePossession = hockey[91];
      SportType.GuestPossession = hockey[92];
      // Penalty types sit at 119–130, two per player in the same home 1–3 then guest 1–3 order,
      // after the 116–118 clock status block.
      SportType.HomePlayer1PenaltyType1 = hockey[119];
      SportType.HomePlayer1PenaltyType2 = hockey[120];
      SportType.HomePlayer2PenaltyType1 = hockey[121];
      SportType.HomePlayer2PenaltyType2 = hockey[122];
      SportType.HomePlayer3PenaltyType1 = hockey[123];
      SportType.HomePlayer3PenaltyType2 = hockey[124];
      SportType.GuestPlayer1PenaltyType1 = hockey[125];
      SportType.GuestPlayer1PenaltyType2 = hockey[126];
      SportType.GuestPlayer2PenaltyType1 = hockey[127];
      SportType.GuestPlayer2PenaltyType2 = hockey[128];
      SportType.GuestPlayer3PenaltyType1 = hockey[129];
      SportType.GuestPlayer3PenaltyType2 = hockey[130];
      return SportType;
    }
  }
}
