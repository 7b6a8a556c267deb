/*
 * Turns one fixed-layout character buffer of scoreboard data into an ordered list of named string
 * values, then writes that list out as an XML document or a JSON object. The characters at offsets
 * 0 and 1 are turned into a sport name by Util helpers, and that sport's branch reads its own set
 * of buffer offsets into key/value pairs. The order of those pairs becomes the element or property
 * order of the output. SBXML and SBJSON each rebuild the shared pair list through LoadSbdataPairs
 * before writing it out, so calls on one instance must not overlap. Each successful load ends with
 * a timestamp taken from the buffer, or from the current UTC time when that field is blank.
 */
using System;
using System.Collections;
using System.Threading;

/// <summary>
/// Keeps one pair list per instance; the two public methods both refill it before reading it.
/// </summary>
public class XMLData {

	// this structure helps us pair up the keys (attributes) with thier values
	private class KeyPair {
		/// <summary>
		/// The key is written into the output as-is, as an XML element name or a JSON property
		/// name, so it should only come from the literal names in LoadSbdataPairs. A null value is
		/// written as empty text, because both writers substitute an empty string for it.
		/// </summary>
		public string key;
		public string value;
	}

	/// <summary>
	/// Ordered list of KeyPair objects from the most recent load. LoadSbdataPairs clears it first,
	/// so no entries carry over from one call to the next, and its order is the output order.
	/// </summary>
	ArrayList _sbDataPairs = new ArrayList();

	/// <summary>
	/// Maps the single status character to a word: S to Stopped, R to Running, F to Final. Any
	/// other input, including a blank or a lowercase letter, yields an empty string rather than an
	/// error.
	/// </summary>
	static string IsRunning(string s) {
		string rk = "";
		if (s == "S") {
			rk = "Stopped";
		}
		if (s == "R") {
			rk = "Running";
		}
		if (s == "F") {
			rk = "Final";
		}
		return rk;
	}

	/// <summary>
	/// Reads the timestamp field at offsets 138 to 149, trims it, and formats the decoded time.
	/// </summary>
	static string TimeStamp(char[] sbd) {
		string rk = Util.concat(sbd, 138, 149).Trim();
		// A blank field falls back to the current UTC time, encoded into the same hex form so that
		// both paths share the single decode-and-format step below. If HexToDateTime throws on a
		// malformed field, the exception reaches the callers' catch blocks.
		if (rk == "") {
			rk = Util.HexDateTime12.DateTimeToHex(DateTime.UtcNow);
		}
		// HH gives a 24-hour hour and fff always gives three millisecond digits, so half a second
		// after 3:04:05 pm renders its time part as 15:04:05.500.
		return Util.HexDateTime12.HexToDateTime(rk).ToString("yyyy-MM-dd HH:mm:ss.fff");
	}

	/// <summary>
	/// Appends rather than replaces, so a key loaded twice appears twice in the output, in call
	/// order.
	/// </summary>
	void LoadKeyPair( string key, string value) {
		KeyPair kp = new KeyPair();
		kp.key = key;
		kp.value = value;
		_sbDataPairs.Add(kp);
	}

	/// <summary>
	/// Rebuilds the pair list from the buffer: it clears the list, picks a sport from offsets 0 to
	/// 1, runs that sport's branch, and then appends the timestamp. Every named branch starts with
	/// the same four pairs: site from configuration, the BOT number, the vendor and a sport label.
	/// Every branch except TIMER, TIMING and UNKNOWN ends with hexbot from offsets 132 to 137.
	/// Reading a buffer index directly, as sbd[115] does, throws IndexOutOfRangeException on a
	/// shorter array; the callers' catch blocks turn that into their error output.
	/// </summary>
	void LoadSbdataPairs(char[] sbd, int botnum, string vendorname) {
		// Clearing first stops a second call on the same instance from appending after the
		// previous buffer's pairs.
		_sbDataPairs.Clear();
		string sp = "UNKNOWN";
		// The name returned by Util.TOSport must match a case label exactly, including letter case
		// and the space in WATER POLO, or the default branch runs.
		sp = Util.TOSport(Util.ival(Util.concat(sbd, 0, 1)));
		switch (sp) {

			// Emits only the four identity pairs and no sport fields.
			case "UNKNOWN":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Unknown");
				break;

			case "TIMING":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Timing");
				// Eight lanes of 13 characters each start at offset 2, with j = (i-1)*13. Lane i
				// has its status at 2+j, its ID at 3+j to 5+j and its clock at 6+j to 14+j. Lane 1
				// spans offsets 2 to 14. Lane 8 has j = 91, so its status is at 93, its ID at 94
				// to 96 and its clock at 97 to 105.
				for (int i = 1; i <= 8; i++) {
					int j;
					j = (i - 1) * 13;
					LoadKeyPair("lane" + i.ToString() + "ID", Util.concat(sbd, 3 + j, 5 + j));
					LoadKeyPair("lane" + i.ToString() + "clock", Util.concat(sbd, 6 + j, 14 + j));
					LoadKeyPair("lane" + i.ToString() + "clockstatus", IsRunning(Util.concat(sbd, 2 + j, 2 + j)));

				}
				break;

			case "RODEO":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Rodeo");
				// The minutes form is used only when offset 3, the second minute character, is not
				// blank. For example, with 12 at offsets 2-3, 34 at 4-5 and 567 at 6-8 the clock
				// reads 12:34.567. With offset 3 blank it drops to 34.567. A blank at offset 2
				// alone does not trigger the short form.
				if (sbd[3] != ' ') {
					LoadKeyPair("clock", Util.concat(sbd, 2, 3) + ":" + Util.concat(sbd, 4, 5) + "." + Util.concat(sbd, 6, 8));
				} else {
					LoadKeyPair("clock", Util.concat(sbd, 4, 5) + "." + Util.concat(sbd, 6, 8));
				}
				LoadKeyPair("clockmin", Util.concat(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clockfrac", Util.concat(sbd, 6, 8));
				LoadKeyPair("ridernumber", Util.concat(sbd, 10, 13));
				// The rider, leader and previous-rider scores repeat the same test on the second
				// character of their minute field, at offsets 15, 30 and 42. That test chooses
				// between the m:ss.fff and ss.fff layouts.
				if (sbd[15] != ' ') {
					LoadKeyPair("riderscore", Util.concat(sbd, 14, 15) + ":" + Util.concat(sbd, 16, 17) + "." + Util.concat(sbd, 18, 20));
				} else {
					LoadKeyPair("riderscore", Util.concat(sbd, 16, 17) + "." + Util.concat(sbd, 18, 20));
				}
				LoadKeyPair("penalty", Util.concat(sbd, 22, 22));
				LoadKeyPair("reride", Util.concat(sbd, 23, 23));

				LoadKeyPair("leadernumber", Util.concat(sbd, 25, 28));
				if (sbd[30] != ' ') {
					LoadKeyPair("leaderscore", Util.concat(sbd, 29, 30) + ":" + Util.concat(sbd, 31, 32) + "." + Util.concat(sbd, 33, 35));
				} else {
					LoadKeyPair("leaderscore", Util.concat(sbd, 31, 32) + "." + Util.concat(sbd, 33, 35));
				}

				LoadKeyPair("prevrider", Util.concat(sbd, 37, 40));
				if (sbd[42] != ' ') {
					LoadKeyPair("prevriderscore", Util.concat(sbd, 41, 42) + ":" + Util.concat(sbd, 43, 44) + "." + Util.concat(sbd, 45, 47));
				} else {
					LoadKeyPair("prevriderscore", Util.concat(sbd, 43, 44) + "." + Util.concat(sbd, 45, 47));
				}
				// Rodeo passes the raw status character through without IsRunning, so this value
				// is the buffer character itself, not Stopped, Running or Final.
				LoadKeyPair("clockstatus", Util.concat(sbd, 116, 116));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "LACROSSE":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Lacrosse");
				// The clock's separator is the character at offset 117, the same one reported as
				// clockmode. It sits between the minutes from offsets 2-3 and the seconds from
				// 4-5, so a colon there gives 12:34 from 12 and 34. Football, basketball,
				// volleyball, hockey, soccer and wrestling build their clock the same way.
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("playclock", Util.concat(sbd, 8, 9));
				LoadKeyPair("playclockstatus", IsRunning(Util.concat(sbd, 118, 118)));
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 11, 12));
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 14, 15));
				LoadKeyPair("period", Util.concat(sbd, 25, 25));
				LoadKeyPair("Hteam", Util.concat(sbd, 26, 33));
				LoadKeyPair("Vteam", Util.concat(sbd, 34, 41));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "WATER POLO":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Water Polo");
				// Water polo takes its whole clock from offsets 2 to 9 in one piece, rather than
				// building it from minutes and seconds.
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 9));
				LoadKeyPair("shotclock", Util.concat(sbd, 10, 11));
				LoadKeyPair("period", Util.concat(sbd, 12, 12));
				LoadKeyPair("timeout", Util.concat(sbd, 13, 16));
				// Here the home fields come after the visitor fields. Home score is at 20-21 and
				// home timeouts at 22; visitor score is at 17-18 and visitor timeouts at 19, the
				// reverse of most other sports.
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 20, 21));
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 17, 18));
				LoadKeyPair("Htimeouts", Util.concat(sbd, 22, 22));
				LoadKeyPair("Vtimeouts", Util.concat(sbd, 19, 19));
				// Each timeout graphic comes from the same single digit as the matching timeout
				// count, so the two pairs always describe the same character.
				LoadKeyPair("HTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 22, 22))));
				LoadKeyPair("VTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 19, 19))));
				LoadKeyPair("Hteam", Util.concat(sbd, 23, 30));
				LoadKeyPair("Vteam", Util.concat(sbd, 31, 38));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "TIMER":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Timer");
				// Timer reports only the clock from offsets 2 to 8, with no status, mode or
				// hexbot.
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 8));
				break;

			case "SWIMMING":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Swimming");
				// Swimming uses a fixed colon and dot and a single tenths digit at offset 6,
				// instead of the offset-117 separator used by the team sports.
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + ":" + Util.concat(sbd, 4, 5) + "." + Util.concat(sbd, 6, 6));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clocktenths", Util.concat(sbd, 6, 6));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "FOOTBALL":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Football");
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("playclock", Util.concat(sbd, 8, 9));
				LoadKeyPair("playclockstatus", IsRunning(Util.concat(sbd, 118, 118)));
				LoadKeyPair("horn", Util.concat(sbd, 13, 13));
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 11, 12));
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 14, 15));
				// If offsets 16 and 17 are both non-blank, the second test overwrites H with V, so
				// possession reads V while HPos and VPos below both show an asterisk. If both are
				// blank, possession is an empty string.
				string hp = "";
				if (sbd[16] != ' ') {
					hp = "H";
				}
				if (sbd[17] != ' ') {
					hp = "V";
				}
				LoadKeyPair("possession", hp);
				if (sbd[16] != ' ') {
					LoadKeyPair("HPos", "*");
				} else {
					LoadKeyPair("HPos", " ");
				}
				if (sbd[17] != ' ') {
					LoadKeyPair("VPos", "*");
				} else {
					LoadKeyPair("VPos", " ");
				}
				LoadKeyPair("Htimeouts", Util.concat(sbd, 18, 18));
				LoadKeyPair("Vtimeouts", Util.concat(sbd, 19, 19));
				LoadKeyPair("HTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 18, 18))));
				LoadKeyPair("VTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 19, 19))));
				LoadKeyPair("down", Util.concat(sbd, 20, 20));
				LoadKeyPair("downtext", Util.FST(Util.ival(Util.concat(sbd, 20, 20))));
				LoadKeyPair("togo", Util.concatSLZ(sbd, 21, 22));
				LoadKeyPair("ballon", Util.concatSLZ(sbd, 23, 24));
				// Joins Util.FST of the down digit with the to-go and ball-on fields as Util.ival
				// numbers, not the concatSLZ text used for togo and ballon. With ival results 3,
				// 10 and 35 it reads FST(3) followed by " and 10 on 35".
				LoadKeyPair("downdist", Util.FST(Util.ival(Util.concat(sbd, 20, 20))) + " and " + Util.ival(Util.concat(sbd, 21, 22)) + " on " + Util.ival(Util.concat(sbd, 23, 24)));
				LoadKeyPair("quarter", Util.concat(sbd, 25, 25));
				LoadKeyPair("qtrtext", Util.FST(Util.ival(Util.concat(sbd, 25, 25))));
				LoadKeyPair("flag", Util.concat(sbd, 10, 10));
				LoadKeyPair("Hteam", Util.concat(sbd, 26, 33));
				LoadKeyPair("Vteam", Util.concat(sbd, 34, 41));
				// Statistics and per-quarter scores go through Util.ival and back to text, so each
				// value is the number ival yields for its field rather than the raw characters.
				LoadKeyPair("Hyardsrushing", Util.ival(Util.concat(sbd, 42, 45)).ToString());
				LoadKeyPair("Hyardspassing", Util.ival(Util.concat(sbd, 46, 49)).ToString());
				LoadKeyPair("Htotalyards", Util.ival(Util.concat(sbd, 50, 53)).ToString());
				LoadKeyPair("Hfirstdowns", Util.ival(Util.concat(sbd, 66, 67)).ToString());
				LoadKeyPair("Vyardsrushing", Util.ival(Util.concat(sbd, 54, 57)).ToString());
				LoadKeyPair("Vyardspassing", Util.ival(Util.concat(sbd, 58, 61)).ToString());
				LoadKeyPair("Vtotalyards", Util.ival(Util.concat(sbd, 62, 65)).ToString());
				LoadKeyPair("Vfirstdowns", Util.ival(Util.concat(sbd, 68, 69)).ToString());
				LoadKeyPair("HScore1stQtr", Util.ival(Util.concat(sbd, 70, 71)).ToString());
				LoadKeyPair("HScore2ndQtr", Util.ival(Util.concat(sbd, 72, 73)).ToString());
				LoadKeyPair("HScore3rdQtr", Util.ival(Util.concat(sbd, 74, 75)).ToString());
				LoadKeyPair("HScore4thQtr", Util.ival(Util.concat(sbd, 76, 77)).ToString());
				LoadKeyPair("VScore1stQtr", Util.ival(Util.concat(sbd, 78, 79)).ToString());
				LoadKeyPair("VScore2ndQtr", Util.ival(Util.concat(sbd, 80, 81)).ToString());
				LoadKeyPair("VScore3rdQtr", Util.ival(Util.concat(sbd, 82, 83)).ToString());
				LoadKeyPair("VScore4thQtr", Util.ival(Util.concat(sbd, 84, 85)).ToString());
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "BASKETBALL":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Basketball");
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("shotclock", Util.concatSLZ(sbd, 8, 9));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("shotclockstatus", IsRunning(Util.concat(sbd, 118, 118)));
				// Basketball scores are three characters wide, at 10-12 and 13-15, where football
				// and soccer scores are two.
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 10, 12));
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 13, 15));
				// As in football, a V at offset 17 overrides an H at offset 16 when both are set.
				string bp = "";
				if (sbd[16] != ' ') {
					bp = "H";
				}
				if (sbd[17] != ' ') {
					bp = "V";
				}
				LoadKeyPair("possession", bp);
				if (sbd[16] != ' ') {
					LoadKeyPair("HPos", "*");
				} else {
					LoadKeyPair("HPos", " ");
				}
				if (sbd[17] != ' ') {
					LoadKeyPair("VPos", "*");
				} else {
					LoadKeyPair("VPos", " ");
				}
				// The three timeout-clock pairs are written only when offset 115 is not blank, so
				// consumers must cope with their absence. When present, minutes come from offset
				// 112 alone and seconds from 114-115, while the combined value covers 112 to 115.
				if (sbd[115] != ' ') {
					LoadKeyPair("timeoutclock", Util.concatSLZ(sbd, 112, 115));
					LoadKeyPair("timeoutclockmin", Util.concatSLZ(sbd, 112, 112));
					LoadKeyPair("timeoutclocksec", Util.concatSLZ(sbd, 114, 115));
				}
				LoadKeyPair("Htimeouts", Util.concat(sbd, 18, 18));
				LoadKeyPair("Vtimeouts", Util.concat(sbd, 19, 19));
				LoadKeyPair("HTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 18, 18))));
				LoadKeyPair("VTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 19, 19))));
				LoadKeyPair("Hbonus", Util.concat(sbd, 20, 20));
				LoadKeyPair("Vbonus", Util.concat(sbd, 21, 21));
				LoadKeyPair("Hdoublebonus", Util.concat(sbd, 6, 6));
				LoadKeyPair("Vdoublebonus", Util.concat(sbd, 7, 7));
				LoadKeyPair("Hfouls", Util.concatSLZ(sbd, 22, 23));
				LoadKeyPair("Vfouls", Util.concatSLZ(sbd, 24, 25));
				LoadKeyPair("foulplayer", Util.concatSLZ(sbd, 26, 27));
				LoadKeyPair("foulplayernumfouls", Util.concat(sbd, 28, 28));
				LoadKeyPair("period", Util.concat(sbd, 29, 29));
				LoadKeyPair("periodtext", Util.FST(Util.ival(Util.concat(sbd, 29, 29))));
				// Only basketball upper-cases the horn character; football and hockey pass it
				// through as read.
				LoadKeyPair("horn", Util.concat(sbd, 30, 30).ToUpper());
				LoadKeyPair("Hteam", Util.concat(sbd, 31, 38));
				LoadKeyPair("Vteam", Util.concat(sbd, 39, 46));
				// Each player block is five characters: a two-digit number, one fouls digit and
				// two-digit points. The blocks are not contiguous: home players 1-2 are at 47-56,
				// home 3-5 at 67-81, visitor 1-3 at 83-97 and visitor 4-5 at 121-130.
				LoadKeyPair("Hplayer1", Util.concat(sbd, 47, 48));
				LoadKeyPair("Hplayer1fouls", Util.concat(sbd, 49, 49));
				LoadKeyPair("Hplayer1points", Util.concat(sbd, 50, 51));
				LoadKeyPair("Hplayer2", Util.concat(sbd, 52, 53));
				LoadKeyPair("Hplayer2fouls", Util.concat(sbd, 54, 54));
				LoadKeyPair("Hplayer2points", Util.concat(sbd, 55, 56));
				LoadKeyPair("Hplayer3", Util.concat(sbd, 67, 68));
				LoadKeyPair("Hplayer3fouls", Util.concat(sbd, 69, 69));
				LoadKeyPair("Hplayer3points", Util.concat(sbd, 70, 71));
				LoadKeyPair("Hplayer4", Util.concat(sbd, 72, 73));
				LoadKeyPair("Hplayer4fouls", Util.concat(sbd, 74, 74));
				LoadKeyPair("Hplayer4points", Util.concat(sbd, 75, 76));
				LoadKeyPair("Hplayer5", Util.concat(sbd, 77, 78));
				LoadKeyPair("Hplayer5fouls", Util.concat(sbd, 79, 79));
				LoadKeyPair("Hplayer5points", Util.concat(sbd, 80, 81));
				LoadKeyPair("Hbottomcenter", Util.concat(sbd, 82, 82));
				LoadKeyPair("Vplayer1", Util.concat(sbd, 83, 84));
				LoadKeyPair("Vplayer1fouls", Util.concat(sbd, 85, 85));
				LoadKeyPair("Vplayer1points", Util.concat(sbd, 86, 87));
				LoadKeyPair("Vplayer2", Util.concat(sbd, 88, 89));
				LoadKeyPair("Vplayer2fouls", Util.concat(sbd, 90, 90));
				LoadKeyPair("Vplayer2points", Util.concat(sbd, 91, 92));
				LoadKeyPair("Vplayer3", Util.concat(sbd, 93, 94));
				LoadKeyPair("Vplayer3fouls", Util.concat(sbd, 95, 95));
				LoadKeyPair("Vplayer3points", Util.concat(sbd, 96, 97));
				LoadKeyPair("Vplayer4", Util.concat(sbd, 121, 122));
				LoadKeyPair("Vplayer4fouls", Util.concat(sbd, 123, 123));
				LoadKeyPair("Vplayer4points", Util.concat(sbd, 124, 125));
				LoadKeyPair("Vplayer5", Util.concat(sbd, 126, 127));
				LoadKeyPair("Vplayer5fouls", Util.concat(sbd, 128, 128));
				LoadKeyPair("Vplayer5points", Util.concat(sbd, 129, 130));
				LoadKeyPair("Vbottomcenter", Util.concat(sbd, 131, 131));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "VOLLEYBALL":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Volleyball");
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("Hgameswon", Util.concat(sbd, 6, 6));
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 7, 8));
				LoadKeyPair("Vgameswon", Util.concat(sbd, 9, 9));
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 10, 11));
				LoadKeyPair("Set", Util.concat(sbd, 119, 119));
				LoadKeyPair("Game", Util.concat(sbd, 120, 120));
				// Serve is H when offset 12 is non-blank, and otherwise V when offset 13 is. With
				// both blank no Serve pair is written at all, and with both set H wins because of
				// the else-if, unlike possession in other sports.
				if (sbd[12] != ' ') {
					LoadKeyPair("Serve", "H");
				} else if (sbd[13] != ' ') {
					LoadKeyPair("Serve", "V");
				}
				if (sbd[12] != ' ') {
					LoadKeyPair("HServe", "*");
				} else {
					LoadKeyPair("HServe", " ");
				}
				if (sbd[13] != ' ') {
					LoadKeyPair("VServe", "*");
				} else {
					LoadKeyPair("VServe", " ");
				}
				LoadKeyPair("Htimeouts", Util.concat(sbd, 14, 14));
				LoadKeyPair("Vtimeouts", Util.concat(sbd, 15, 15));
				LoadKeyPair("HTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 14, 14))));
				LoadKeyPair("VTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 15, 15))));
				LoadKeyPair("Hteam", Util.concat(sbd, 32, 39));
				LoadKeyPair("Vteam", Util.concat(sbd, 40, 47));
				LoadKeyPair("HScoreGame1", Util.concat(sbd, 16, 17));
				LoadKeyPair("VScoreGame1", Util.concat(sbd, 18, 19));
				LoadKeyPair("HScoreGame2", Util.concat(sbd, 20, 21));
				LoadKeyPair("VScoreGame2", Util.concat(sbd, 22, 23));
				LoadKeyPair("HScoreGame3", Util.concat(sbd, 24, 25));
				LoadKeyPair("VScoreGame3", Util.concat(sbd, 26, 27));
				LoadKeyPair("HScoreGame4", Util.concat(sbd, 28, 29));
				LoadKeyPair("VScoreGame4", Util.concat(sbd, 30, 31));
				// Six home players take five characters each from offset 48, with j = h*5: number
				// at 48+j to 49+j, kills at 50+j and digs at 51+j to 52+j. Player 6 (j = 25) ends
				// at offset 77.
				for (int h = 0; h < 6; h++) {
					int i = h + 1;
					string s = i.ToString();
					int j = h * 5;
					LoadKeyPair("Hplayer" + s.ToString(), Util.concat(sbd, 48 + j, 49 + j));
					LoadKeyPair("Hplayer" + s.ToString() + "kills", Util.concat(sbd, 50 + j, 50 + j));
					LoadKeyPair("Hplayer" + s.ToString() + "digs", Util.concat(sbd, 51 + j, 52 + j));
				}
				// Visitor players 1 to 4 continue at 78 with the same five-character block, so
				// player 4 ends at 97.
				for (int k = 0; k < 4; k++) {
					int i = k + 1;
					string s = i.ToString();
					int m = k * 5;
					LoadKeyPair("Vplayer" + s.ToString(), Util.concat(sbd, 78 + m, 79 + m));
					LoadKeyPair("Vplayer" + s.ToString() + "kills", Util.concat(sbd, 80 + m, 80 + m));
					LoadKeyPair("Vplayer" + s.ToString() + "digs", Util.concat(sbd, 81 + m, 82 + m));
				}
				// Visitor players 5 and 6 resume at offset 121 and are numbered n + 5, which skips
				// offsets 98 to 120. Player 6 ends at 130.
				for (int n = 0; n < 2; n++) {
					int i = n + 5;
					string s = i.ToString();
					int p = n * 5;
					LoadKeyPair("Vplayer" + s.ToString(), Util.concat(sbd, 121 + p, 122 + p));
					LoadKeyPair("Vplayer" + s.ToString() + "kills", Util.concat(sbd, 123 + p, 123 + p));
					LoadKeyPair("Vplayer" + s.ToString() + "digs", Util.concat(sbd, 124 + p, 125 + p));
				}
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "HOCKEY":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				// The label is Hockey/Lacrosse even though the LACROSSE branch writes its own
				// Lacrosse label.
				LoadKeyPair("sport", "Hockey/Lacrosse");
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("shotclock", Util.concatSLZ(sbd, 8, 9));
				LoadKeyPair("shotclockstatus", IsRunning(Util.concat(sbd, 118, 118)));
				// Hockey reads its scores with Util.concat, where most other sports use
				// Util.concatSLZ.
				LoadKeyPair("Hscore", Util.concat(sbd, 11, 12));
				LoadKeyPair("Vscore", Util.concat(sbd, 14, 15));
				LoadKeyPair("HshotsOnGoal", Util.concatSLZ(sbd, 24, 25));
				LoadKeyPair("VshotsOnGoal", Util.concatSLZ(sbd, 26, 27));
				LoadKeyPair("horn", Util.concat(sbd, 30, 30));
				LoadKeyPair("Htimeout", Util.concat(sbd, 18, 18));
				// Full and partial timeout counts interleave with the visitor first: visitor full
				// at 83, home full at 84, visitor partial at 85 and home partial at 86.
				LoadKeyPair("Hfulltimeouts", Util.concat(sbd, 84, 84));
				LoadKeyPair("Hpartialtimeouts", Util.concat(sbd, 86, 86));
				LoadKeyPair("Vtimeout", Util.concat(sbd, 19, 19));
				LoadKeyPair("Vfulltimeouts", Util.concat(sbd, 83, 83));
				LoadKeyPair("Vpartialtimeouts", Util.concat(sbd, 85, 85));
				LoadKeyPair("Hplayer", Util.concatSLZ(sbd, 20, 21));
				LoadKeyPair("Vplayer", Util.concatSLZ(sbd, 22, 23));
				LoadKeyPair("period", Util.concat(sbd, 29, 29));
				LoadKeyPair("horn", Util.concat(sbd, 30, 30));
				LoadKeyPair("Hteam", Util.concat(sbd, 31, 38));
				LoadKeyPair("Vteam", Util.concat(sbd, 39, 46));
				// Each penalty slot is six characters: a player number, then two-digit minutes and
				// two-digit seconds joined with a fixed colon. Its two penalty-type characters are
				// stored separately from offset 119, two per slot in slot order, up to 130.
				LoadKeyPair("Hplayer1", Util.concatSLZ(sbd, 47, 48));
				LoadKeyPair("Hplayer1clock", Util.concatSLZ(sbd, 49, 50) + ":" + Util.concat(sbd, 51, 52));
				LoadKeyPair("Hplayer1clockmin", Util.concatSLZ(sbd, 49, 50));
				LoadKeyPair("Hplayer1clocksec", Util.concat(sbd, 51, 52));
				LoadKeyPair("Hplayer1pentype1", Util.concat(sbd, 119, 119));
				LoadKeyPair("Hplayer1pentype2", Util.concat(sbd, 120, 120));
				LoadKeyPair("Hplayer2", Util.concatSLZ(sbd, 53, 54));
				LoadKeyPair("Hplayer2clock", Util.concatSLZ(sbd, 55, 56) + ":" + Util.concat(sbd, 57, 58));
				LoadKeyPair("Hplayer2clockmin", Util.concatSLZ(sbd, 55, 56));
				LoadKeyPair("Hplayer2clocksec", Util.concat(sbd, 57, 58));
				LoadKeyPair("Hplayer2pentype1", Util.concat(sbd, 121, 121));
				LoadKeyPair("Hplayer2pentype2", Util.concat(sbd, 122, 122));
				LoadKeyPair("Hplayer3", Util.concatSLZ(sbd, 59, 60));
				LoadKeyPair("Hplayer3clock", Util.concatSLZ(sbd, 61, 62) + ":" + Util.concat(sbd, 63, 64));
				LoadKeyPair("Hplayer3clockmin", Util.concatSLZ(sbd, 61, 62));
				LoadKeyPair("Hplayer3clocksec", Util.concat(sbd, 63, 64));
				LoadKeyPair("Hplayer3pentype1", Util.concat(sbd, 123, 123));
				LoadKeyPair("Hplayer3pentype2", Util.concat(sbd, 124, 124));
				LoadKeyPair("Vplayer1", Util.concatSLZ(sbd, 65, 66));
				LoadKeyPair("Vplayer1clock", Util.concatSLZ(sbd, 67, 68) + ":" + Util.concat(sbd, 69, 70));
				LoadKeyPair("Vplayer1clockmin", Util.concatSLZ(sbd, 67, 68));
				LoadKeyPair("Vplayer1clocksec", Util.concat(sbd, 69, 70));
				LoadKeyPair("Vplayer1pentype1", Util.concat(sbd, 125, 125));
				LoadKeyPair("Vplayer1pentype2", Util.concat(sbd, 126, 126));
				LoadKeyPair("Vplayer2", Util.concatSLZ(sbd, 71, 72));
				LoadKeyPair("Vplayer2clock", Util.concatSLZ(sbd, 73, 74) + ":" + Util.concat(sbd, 75, 76));
				LoadKeyPair("Vplayer2clockmin", Util.concatSLZ(sbd, 73, 74));
				LoadKeyPair("Vplayer2clocksec", Util.concat(sbd, 75, 76));
				LoadKeyPair("Vplayer2pentype1", Util.concat(sbd, 127, 127));
				LoadKeyPair("Vplayer2pentype2", Util.concat(sbd, 128, 128));
				LoadKeyPair("Vplayer3", Util.concatSLZ(sbd, 77, 78));
				LoadKeyPair("Vplayer3clock", Util.concatSLZ(sbd, 79, 80) + ":" + Util.concat(sbd, 81, 82));
				LoadKeyPair("Vplayer3clockmin", Util.concatSLZ(sbd, 79, 80));
				LoadKeyPair("Vplayer3clocksec", Util.concat(sbd, 81, 82));
				LoadKeyPair("Vplayer3pentype1", Util.concat(sbd, 129, 129));
				LoadKeyPair("Vplayer3pentype2", Util.concat(sbd, 130, 130));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "SOCCER":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Soccer");
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 11, 12));
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 14, 15));
				LoadKeyPair("Hshots", Util.concatSLZ(sbd, 17, 18));
				LoadKeyPair("Vshots", Util.concatSLZ(sbd, 20, 21));
				LoadKeyPair("Hsaves", Util.concatSLZ(sbd, 23, 24));
				LoadKeyPair("Vsaves", Util.concatSLZ(sbd, 25, 26));
				// Corner kicks join two separated characters: a leading one from offset 47 or 48
				// through Util.concatSLZ and a trailing one from 19 or 22.
				LoadKeyPair("Hcornerkicks", Util.concatSLZ(sbd, 47, 47) + Util.concat(sbd, 19, 19));
				LoadKeyPair("Vcornerkicks", Util.concatSLZ(sbd, 48, 48) + Util.concat(sbd, 22, 22));
				LoadKeyPair("Hpenalties", Util.concatSLZ(sbd, 49, 50));
				LoadKeyPair("Vpenalties", Util.concatSLZ(sbd, 51, 52));
				LoadKeyPair("Htimeouts", Util.concat(sbd, 27, 27));
				LoadKeyPair("Vtimeouts", Util.concat(sbd, 28, 28));
				LoadKeyPair("HTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 27, 27))));
				LoadKeyPair("VTOGraphic", Util.TODash(Util.ival(Util.concat(sbd, 28, 28))));
				// Possession comes from offsets 13 and 16 here, and V again overrides H when both
				// are set.
				string cp = "";
				if (sbd[13] != ' ') {
					cp = "H";
				}
				if (sbd[16] != ' ') {
					cp = "V";
				}
				LoadKeyPair("possession", cp);
				if (sbd[13] != ' ') {
					LoadKeyPair("HPos", "*");
				} else {
					LoadKeyPair("HPos", " ");
				}
				if (sbd[16] != ' ') {
					LoadKeyPair("VPos", "*");
				} else {
					LoadKeyPair("VPos", " ");
				}
				LoadKeyPair("period", Util.concat(sbd, 29, 29));
				LoadKeyPair("Hteam", Util.concat(sbd, 31, 38));
				LoadKeyPair("Vteam", Util.concat(sbd, 39, 46));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "WRESTLING":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Wrestling");
				LoadKeyPair("clock", Util.concatSLZ(sbd, 2, 3) + Util.concat(sbd, 117, 117) + Util.concat(sbd, 4, 5));
				LoadKeyPair("clockmin", Util.concatSLZ(sbd, 2, 3));
				LoadKeyPair("clocksec", Util.concat(sbd, 4, 5));
				LoadKeyPair("clocktenths", Util.concat(sbd, 6, 6));
				LoadKeyPair("clockstatus", IsRunning(Util.concat(sbd, 116, 116)));
				LoadKeyPair("clockmode", Util.concat(sbd, 117, 117));
				LoadKeyPair("Hscore", Util.concatSLZ(sbd, 11, 12));
				// Scores and match scores interleave: home score at 11-12, home match score at
				// 13-14, visitor score at 15-16 and visitor match score at 17-18.
				LoadKeyPair("Vscore", Util.concatSLZ(sbd, 15, 16));
				LoadKeyPair("Hmatchscore", Util.concatSLZ(sbd, 13, 14));
				LoadKeyPair("Vmatchscore", Util.concatSLZ(sbd, 17, 18));
				LoadKeyPair("period", Util.concat(sbd, 29, 29));
				LoadKeyPair("Hteam", Util.concat(sbd, 31, 38));
				LoadKeyPair("Vteam", Util.concat(sbd, 39, 46));
				LoadKeyPair("weightclass", Util.concatSLZ(sbd, 19, 21));
				// The advantage clock is one minute digit at 22 and two second digits at 23-24,
				// joined with a fixed colon.
				LoadKeyPair("advclock", Util.concatSLZ(sbd, 22, 22) + ":" + Util.concat(sbd, 23, 24));
				LoadKeyPair("Hadv", Util.concat(sbd, 25, 25));
				LoadKeyPair("Vadv", Util.concat(sbd, 26, 26));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "TENNIS":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Tennis");
				// Tennis has no clock status or hexbot-style clock mode; tournamentclock is
				// minutes from 2-3 and seconds from 4-5 with a fixed colon.
				LoadKeyPair("tournamentclock", Util.concatSLZ(sbd, 2, 3) + ":" + Util.concat(sbd, 4, 5));
				LoadKeyPair("topteam", Util.concat(sbd, 47, 54));
				LoadKeyPair("bottomteam", Util.concat(sbd, 55, 62));
				LoadKeyPair("topteamscore", Util.concatSLZ(sbd, 25, 26));
				LoadKeyPair("bottomteamscore", Util.concatSLZ(sbd, 27, 28));
				LoadKeyPair("court", Util.concat(sbd, 23, 23));
				LoadKeyPair("set", Util.concat(sbd, 6, 6));
				// The top and bottom pairs read offsets 31 to 46, separate from topteam and
				// bottomteam at 47 to 62.
				LoadKeyPair("top", Util.concat(sbd, 31, 38));
				LoadKeyPair("bottom", Util.concat(sbd, 39, 46));
				LoadKeyPair("topserve", Util.concat(sbd, 16, 16));
				LoadKeyPair("toppoints", Util.concatSLZ(sbd, 7, 8));
				LoadKeyPair("bottomserve", Util.concat(sbd, 17, 17));
				LoadKeyPair("bottompoints", Util.concatSLZ(sbd, 9, 10));
				// Each set value is a single character.
				LoadKeyPair("topset1", Util.concat(sbd, 11, 11));
				LoadKeyPair("topset2", Util.concat(sbd, 12, 12));
				LoadKeyPair("topset3", Util.concat(sbd, 13, 13));
				LoadKeyPair("topset4", Util.concat(sbd, 14, 14));
				LoadKeyPair("topset5", Util.concat(sbd, 15, 15));
				LoadKeyPair("bottomset1", Util.concat(sbd, 18, 18));
				LoadKeyPair("bottomset2", Util.concat(sbd, 19, 19));
				LoadKeyPair("bottomset3", Util.concat(sbd, 20, 20));
				LoadKeyPair("bottomset4", Util.concat(sbd, 21, 21));
				LoadKeyPair("bottomset5", Util.concat(sbd, 22, 22));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			case "BASEBALL":
				LoadKeyPair("site", ConfigData.settings.site);
				LoadKeyPair("BOT", botnum.ToString());
				LoadKeyPair("vendor", vendorname);
				LoadKeyPair("sport", "Baseball");
				LoadKeyPair("balls", Util.concat(sbd, 6, 6));
				LoadKeyPair("strikes", Util.concat(sbd, 7, 7));
				LoadKeyPair("outs", Util.concat(sbd, 8, 8));
				LoadKeyPair("inning", Util.concatSLZ(sbd, 9, 10));
				LoadKeyPair("visitorruns", Util.concatSLZ(sbd, 11, 12));
				LoadKeyPair("homeruns", Util.concatSLZ(sbd, 13, 14));
				LoadKeyPair("topbottom", Util.concat(sbd, 15, 15));
				LoadKeyPair("top", Util.concat(sbd, 26, 26));
				LoadKeyPair("bottom", Util.concat(sbd, 27, 27));
				LoadKeyPair("visitorhits", Util.concatSLZ(sbd, 16, 17));
				LoadKeyPair("homehits", Util.concatSLZ(sbd, 18, 19));
				LoadKeyPair("visitorerrors", Util.concat(sbd, 20, 20));
				LoadKeyPair("homeerrors", Util.concat(sbd, 21, 21));
				LoadKeyPair("atbat", Util.concatSLZ(sbd, 22, 23));
				LoadKeyPair("error", Util.concat(sbd, 24, 24));
				LoadKeyPair("errornum", Util.concat(sbd, 25, 25));
				LoadKeyPair("onfirst", Util.concat(sbd, 66, 66));
				LoadKeyPair("onsecond", Util.concat(sbd, 67, 67));
				LoadKeyPair("onthird", Util.concat(sbd, 68, 68));
				LoadKeyPair("pitchspeed", Util.concatSLZ(sbd, 69, 71));
				LoadKeyPair("homepitchcount", Util.concatSLZ(sbd, 72, 74));
				LoadKeyPair("visitorpitchcount", Util.concatSLZ(sbd, 75, 77));
				// Line scores alternate visitor and home one character at a time from offset 30.
				// Inning q+1 is visitor at 30+2q and home at 31+2q, so inning 10 uses offsets 48
				// and 49.
				for (int q = 0; q < 10; q++) {
					LoadKeyPair("vistorlinescore" + (q + 1).ToString(), Util.concat(sbd, 30 + (q * 2), 30 + (q * 2)));
				}
				for (int j = 0; j < 10; j++) {
					LoadKeyPair("homelinescore" + (j + 1).ToString(), Util.concat(sbd, 31 + (j * 2), 31 + (j * 2)));
				}
				// Team names follow the line scores, with the visitor at 50-57 before the home
				// team at 58-65.
				LoadKeyPair("Hteam", Util.concat(sbd, 58, 65));
				LoadKeyPair("Vteam", Util.concat(sbd, 50, 57));
				LoadKeyPair("hexbot", Util.concat(sbd, 132, 137));
				break;

			// Any sport name not listed above adds no pairs, so the output holds only the
			// timestamp.
			default:
				break;

		}
		// Appended after the switch, so every load, including the default branch, ends with a
		// timestamp pair. SBJSON relies on this pair always being present, since it guarantees a
		// trailing comma to strip.
		LoadKeyPair("timestamp", TimeStamp(sbd));
	}

	/// <summary>
	/// Builds an XML declaration and an info root holding one element per pair, in load order.
	/// Values pass through SecurityElement.Escape, which turns &lt;, &gt;, &amp;, double quote and
	/// apostrophe into entities, while keys are inserted unchanged. Any exception from loading or
	/// writing is logged with its stack trace and replaced by a fixed document containing XML
	/// ERROR.
	/// </summary>
	public string SBXML(char[] sbd, int botnum, string vendorname) {
		try {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			LoadSbdataPairs(sbd, botnum, vendorname);
			// The declaration names UTF-8, so the caller must encode the returned string as UTF-8
			// when writing it for the declaration to match.
			sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\" ?><info>");
			foreach (KeyPair kp in _sbDataPairs) {
				sb.Append("<" + kp.key + ">" + System.Security.SecurityElement.Escape(kp.value ?? "") + "</" + kp.key + ">");
			}
			sb.Append("</info>");
			return sb.ToString();
		}
		// capture any errors
		catch (Exception ex) {
			Util.Debug.Print("XMLData.SBXML: " + ex.Message + ex.StackTrace);
			return "<?xml version=\"1.0\" encoding=\"UTF-8\" ?><info>XML ERROR</info>";
		}
	}

	public string SBJSON(char[] sbd, int botnum, string vendorname) {
		try {
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			LoadSbdataPairs(sbd, botnum, vendorname);
			sb.Append("{\"iframe\":{");
			// Every pair gets a trailing comma, including the last one.
			foreach (KeyPair kp in _sbDataPairs) {
				sb.Append("\"" + kp.key + "\":\"" + System.Text.Json.JsonEncodedText.Encode(kp.value ?? "").ToString() + "\",");
			}
			string s = sb.ToString();
			// Drops the final comma and closes both objects, so pairs site=A and timestamp=T
			// become {"iframe":{"site":"A","timestamp":"T"}}.
			s = s.Substring(0, s.Length - 1) + "}}";
			return s;
		}
		// capture any errors
		catch (Exception ex) {
			Util.Debug.Print("XMLData.SBJSON: " + ex.Message);
			return "{\"iframe\":\"ERROR\"}";
		}
	}
}
