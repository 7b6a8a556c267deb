/*
 * Decodes a baseball/softball packet into a BaseballSoftball result by reading fixed byte offsets.
 * Several bytes hold both teams' digits: they are read with second argument 1 for guest and 0 for
 * home. The constructor creates a single _sport instance, and every Decode call overwrites and
 * returns that same object, so a caller that keeps an earlier result sees it change on the next
 * packet. The packet must reach index 33, or the array access throws.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Decoders.Utilities;

    public class BaseBallDecoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball _sport;

        public BaseBallDecoder()
        {
            _sport = new BaseballSoftball();
        }
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;
            _sport.Balls = BcdZeroBlank(packet[28], 0);
            _sport.Strikes = BcdZeroBlank(packet[26], 0);
            _sport.Outs = BcdZeroBlank(packet[24], 0);
            _sport.InningTens = Bcd(packet[18], 0);
            _sport.InningOnes = Bcd(packet[16], 0);
            char vRunTens = Bcd(packet[13], 1);
            // A tens digit of '0' is shown as a space, so a run total of 7 reads " 7" rather than
            // "07".
            _sport.GuestRunTens = vRunTens == '0' ? ' ' : vRunTens;
            _sport.GuestRunOnes = BcdZeroBlank(packet[11], 1);
            char hruntens = Bcd(packet[13], 0);
            _sport.HomeRunTens = hruntens == '0' ? ' ' : hruntens;
            _sport.HomeRunOnes = BcdZeroBlank(packet[11], 0);
            _sport.GuestInning1 = Bcd(packet[33], 1);
            _sport.HomeInning1 = Bcd(packet[33], 0);
            _sport.GuestInning2 = Bcd(packet[31], 1);
            _sport.HomeInning2 = Bcd(packet[31], 0);
            _sport.GuestInning3 = Bcd(packet[29], 1);
            _sport.HomeInning3 = Bcd(packet[29], 0);
            _sport.GuestInning4 = Bcd(packet[27], 1);
            _sport.HomeInning4 = Bcd(packet[27], 0);
            _sport.GuestInning5 = Bcd(packet[25], 1);
            _sport.HomeInning5 = Bcd(packet[25], 0);
            _sport.GuestInning6 = Bcd(packet[23], 1);
            _sport.HomeInning6 = Bcd(packet[23], 0);
            _sport.GuestInning7 = Bcd(packet[21], 1);
            _sport.HomeInning7 = Bcd(packet[21], 0);
            _sport.GuestInning8 = Bcd(packet[19], 1);
            _sport.HomeInning8 = Bcd(packet[19], 0);
            _sport.GuestInning9 = Bcd(packet[17], 1);
            _sport.HomeInning9 = Bcd(packet[17], 0);
            _sport.GuestInning10 = Bcd(packet[15], 1);
            _sport.HomeInning10 = Bcd(packet[15], 0);
            // This step comes after the inning digits are set above, and its result drives the
            // top/bottom markers below.
            _sport.TopBottomInning = TopBottomInning(_sport, Util.StringToInt(_sport.Inning));
            // Only 'T' puts the dot on the top marker; any other value, including a blank, puts it
            // on the bottom.
            if (_sport.TopBottomInning == 'T')
            {
                _sport.TopOfInning = '.';
                _sport.BottomOfInning = ' ';
            }
            else
            {
                _sport.TopOfInning = ' ';
                _sport.BottomOfInning = '.'; 
            }
            _sport.GuestHitsTens = Bcd(packet[9], 1);
            _sport.GuestHitsOnes = Bcd(packet[7], 1);
            _sport.HomeHitsTens = Bcd(packet[9], 0);
            _sport.HomeHitsOnes = Bcd(packet[7], 0);
            _sport.GuestErrors = Bcd(packet[5], 0);
            _sport.HomeErrors = Bcd(packet[5], 1);
            _sport.AtBatTens = Bcd(packet[32], 0);
            _sport.AtBatOnes = Bcd(packet[30], 0);
            // These are exact byte matches: 0x0C gives 'E' and 0x03 gives 'H'. Any other value
            // clears the flag, even one that contains those bits.
            if (packet[22] == 0x0C)
            {
                _sport.ErrorFlag = 'E';
            }
            else if (packet[22] == 0x03)
            {
                _sport.ErrorFlag = 'H';
            }
            else
            {
                _sport.ErrorFlag = ' ';
            }
            // This field is never read from the packet and is always blank.
            _sport.GuestErrorNumber = ' ';
            return _sport;
        }
    }
}
