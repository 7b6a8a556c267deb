/*
 * Fills SportType from a ZalviMex volleyball packet after converting its bytes to characters.
 * SetClock from the base class is handed the array first, and this method's own fields start at
 * index 6. Most counts are single characters, while game scores, player numbers and digs are
 * two-character strings built by joining neighbouring entries. The highest index read is 130, so
 * the array must hold at least 131 entries.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
    public class VolleyballDecoder : ZalviMexDecoderBase<Volleyball>, IDecoder
    {
        public VolleyballDecoder()
        {

        }

        public Sport Decode(byte[] packet)
        {
            SportType.EventId = EventType.Volleyball;
            var data = Util.Bytes2Chars(packet);
            SetClock(data);

            SportType.HomeGamesWon = data[6];
            SportType.HomeScoreTens = data[7];
            SportType.HomeScoreOnes = data[8];
            SportType.GuestGamesWon = data[9];
            SportType.GuestScoreTens = data[10];
            SportType.GuestScoreOnes = data[11];
            SportType.HomeServe = data[12];
            SportType.GuestServe = data[13];
            SportType.HomeTimeout = data[14];
            SportType.GuestTimeout = data[15];
            // Games 1 to 4 take four characters each from index 16, home pair then guest pair;
            // game 5 sits apart at 102 to 105.
            SportType.HomeScoreGame1 = $"{data[16]}{data[17]}";
            SportType.GuestScoreGame1 = $"{data[18]}{data[19]}";
            SportType.HomeScoreGame2 = $"{data[20]}{data[21]}";
            SportType.GuestScoreGame2 = $"{data[22]}{data[23]}";
            SportType.HomeScoreGame3 = $"{data[24]}{data[25]}";
            SportType.GuestScoreGame3 = $"{data[26]}{data[27]}";
            SportType.HomeScoreGame4 = $"{data[28]}{data[29]}";
            SportType.GuestScoreGame4 = $"{data[30]}{data[31]}";
            SportType.HomeTeamName = GetStringValue(data, 32, 8);
            SportType.GuestTeamName = GetStringValue(data, 40, 8);
            // Each player block is five characters: two for the number, one for kills and two for
            // digs. Home player n starts at 48 + 5 × (n - 1), so player 6 starts at 73.
            SportType.HomePlayer1 = $"{data[48]}{data[49]}";
            SportType.HomePlayer1Kills = data[50];
            SportType.HomePlayer1Digs = $"{data[51]}{data[52]}";
            SportType.HomePlayer2 = $"{data[53]}{data[54]}";
            SportType.HomePlayer2Kills = data[55];
            SportType.HomePlayer2Digs = $"{data[56]}{data[57]}";
            SportType.HomePlayer3 = $"{data[58]}{data[59]}";
            SportType.HomePlayer3Kills = data[60];
            SportType.HomePlayer3Digs = $"{data[61]}{data[62]}";
            SportType.HomePlayer4 = $"{data[63]}{data[64]}";
            SportType.HomePlayer4Kills = data[65];
            SportType.HomePlayer4Digs = $"{data[66]}{data[67]}";
            SportType.HomePlayer5 = $"{data[68]}{data[69]}";
            SportType.HomePlayer5Kills = data[70];
            SportType.HomePlayer5Digs = $"{data[71]}{data[72]}";
            SportType.HomePlayer6 = $"{data[73]}{data[74]}";
            SportType.HomePlayer6Kills = data[75];
            SportType.HomePlayer6Digs = $"{data[76]}{data[77]}";
            // Guest players 1 to 4 continue the same five-character blocks from 78 to 97, while
            // guest players 5 and 6 sit at 121 and 126.
            SportType.GuestPlayer1 = $"{data[78]}{data[79]}";
            SportType.GuestPlayer1Kills = data[80];
            SportType.GuestPlayer1Digs = $"{data[81]}{data[82]}";
            SportType.GuestPlayer2 = $"{data[83]}{data[84]}";
            SportType.GuestPlayer2Kills = data[85];
            SportType.GuestPlayer2Digs = $"{data[86]}{data[87]}";
            SportType.GuestPlayer3 = $"{data[88]}{data[89]}";
            SportType.GuestPlayer3Kills = data[90];
            SportType.GuestPlayer3Digs = $"{data[91]}{data[92]}";
            SportType.GuestPlayer4 = $"{data[93]}{data[94]}";
            SportType.GuestPlayer4Kills = data[95];
            SportType.GuestPlayer4Digs = $"{data[96]}{data[97]}";
            // Indices 98 to 101 and 107 to 118 are not read.
            SportType.HomeScoreGame5 = $"{data[102]}{data[103]}";
            SportType.GuestScoreGame5 = $"{data[104]}{data[105]}";
            SportType.IsSet3 = data[106];
            // Set and Game come from 119 and 120, after the fifth-game scores and IsSet3.
            SportType.Set = data[119];
            SportType.Game = data[120];
            SportType.GuestPlayer5 = $"{data[121]}{data[122]}";
            SportType.GuestPlayer5Kills = data[123];
            SportType.GuestPlayer5Digs = $"{data[124]}{data[125]}";
            SportType.GuestPlayer6 = $"{data[126]}{data[127]}";
            SportType.GuestPlayer6Kills = data[128];
            SportType.GuestPlayer6Digs = $"{data[129]}{data[130]}";

            return SportType;
        }
    }
}
