/*
 * Decodes a framed AllSportCG baseball packet into a BaseballSoftball object held by the decoder.
 * Decode rewrites that same object on every call and returns it. Runs, hits, errors, count and
 * per-inning runs come from fixed byte offsets. The top or bottom half of the inning is then
 * worked out by comparing the guest and home run entries for the current inning. That half also
 * decides where the three pitch-count characters are read from.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    public class BaseBallDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and overwritten by every Decode call, so a caller that keeps an earlier
        /// result sees later values.
        /// </summary>
        private readonly BaseballSoftball _sport;

        public BaseBallDecoder()
        {
            _sport = new BaseballSoftball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;
            // Packets of 160 bytes or fewer set only EventId; every other field keeps whatever the
            // previous packet left in it.
            if (packet.Length > 159)
            {
                _sport.GuestRunTens = Ascii(packet[7]);
                _sport.GuestRunOnes = Ascii(packet[8]);
                _sport.HomeRunTens = Ascii(packet[3]);
                _sport.HomeRunOnes = Ascii(packet[4]);
                _sport.AtBatTens = Ascii(packet[41]);
                _sport.AtBatOnes = Ascii(packet[42]);
                _sport.InningTens = Ascii(packet[9]);
                _sport.InningOnes = Ascii(packet[10]);

                _sport.HomeHitsTens = Ascii(packet[28]);
                _sport.HomeHitsOnes = Ascii(packet[29]);
                _sport.HomeErrors = Ascii(packet[31]);
                _sport.GuestHitsTens = Ascii(packet[34]);
                _sport.GuestHitsOnes = Ascii(packet[35]);
                _sport.GuestErrors = Ascii(packet[37]);
                _sport.Balls = Ascii(packet[48]);
                _sport.Strikes = Ascii(packet[49]);
                _sport.Outs = Ascii(packet[50]);

                // Byte 52 takes priority: if it is non-blank the flag is 'E' even when byte 51 is
                // also set; 'H' only appears when byte 52 is blank.
                if (Ascii(packet[52]) != ' ')
                {
                    _sport.ErrorFlag = 'E';
                }
                else if (Ascii(packet[51]) != ' ')
                {
                    _sport.ErrorFlag = 'H';
                }
                else
                {
                    _sport.ErrorFlag = ' ';
                }

                // Inning entries sit on every other byte: home innings 1 to 10 at 85 to 103 and
                // guest innings 1 to 10 at 109 to 127.
                _sport.HomeInning1 = Ascii(packet[85]);
                _sport.HomeInning2 = Ascii(packet[87]);
                _sport.HomeInning3 = Ascii(packet[89]);
                _sport.HomeInning4 = Ascii(packet[91]);
                _sport.HomeInning5 = Ascii(packet[93]);
                _sport.HomeInning6 = Ascii(packet[95]);
                _sport.HomeInning7 = Ascii(packet[97]);
                _sport.HomeInning8 = Ascii(packet[99]);
                _sport.HomeInning9 = Ascii(packet[101]);
                _sport.HomeInning10 = Ascii(packet[103]);
                _sport.GuestInning1 = Ascii(packet[109]);
                _sport.GuestInning2 = Ascii(packet[111]);
                _sport.GuestInning3 = Ascii(packet[113]);
                _sport.GuestInning4 = Ascii(packet[115]);
                _sport.GuestInning5 = Ascii(packet[117]);
                _sport.GuestInning6 = Ascii(packet[119]);
                _sport.GuestInning7 = Ascii(packet[121]);
                _sport.GuestInning8 = Ascii(packet[123]);
                _sport.GuestInning9 = Ascii(packet[125]);
                _sport.GuestInning10 = Ascii(packet[127]);

                var innings = $"{_sport.InningTens}{_sport.InningOnes}";
                // Interleaved per inning in batting order, guest first then home, so inning n's
                // guest entry is at 2(n-1) and its home entry at 2n-1.
                var homeInnings = new[]
                {
                    _sport.GuestInning1,
                    _sport.HomeInning1,
                    _sport.GuestInning2,
                    _sport.HomeInning2,
                    _sport.GuestInning3,
                    _sport.HomeInning3,
                    _sport.GuestInning4,
                    _sport.HomeInning4,
                    _sport.GuestInning5,
                    _sport.HomeInning5,
                    _sport.GuestInning6,
                    _sport.HomeInning6,
                    _sport.GuestInning7,
                    _sport.HomeInning7,
                    _sport.GuestInning8,
                    _sport.HomeInning8,
                    _sport.GuestInning9,
                    _sport.HomeInning9,
                    _sport.GuestInning10,
                    _sport.HomeInning10
                };

                int inningNumber;
                // The inning counts as the top half when the guest entry at 2(inning-1) is filled and
                // the home entry after it is blank; for inning 3, index 4 is guest inning 3 and index 5
                // is home inning 3. Any parse failure yields the bottom half.
                var isTopInning = int.TryParse(innings, out inningNumber) && inningNumber > 0 &&
                                  2 * inningNumber <= homeInnings.Length &&
                                  homeInnings[2 * (inningNumber - 1)] != ' ' &&
                                  homeInnings[2 * inningNumber - 1] == ' ';
                _sport.TopBottomInning = isTopInning ? 'T' : 'B';

                if (packet.Length >= 165 && (!isTopInning || packet.Length > 165))
                {
                    // The bottom half ends at 165 - 17 = 148 and reads bytes 146, 147 and 148. The
                    // top half ends at 165 and reads bytes 163 to 165. That is why the top half
                    // needs a packet longer than 165 bytes.
                    var pitchCountPacketPos = !isTopInning ? 165 - 17 : 165;

                    // Joins the three characters in order, for example '0', '4', '2' gives "042".
                    // When the length check above fails, PitchCount keeps its previous value.
                    _sport.PitchCount = string.Format("{0}{1}{2}", Ascii(packet[pitchCountPacketPos - 2]),
                        Ascii(packet[pitchCountPacketPos - 1]), Ascii(packet[pitchCountPacketPos]));
                }
            }

            return _sport;
        }
    }
}
