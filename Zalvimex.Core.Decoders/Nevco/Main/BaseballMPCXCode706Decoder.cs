/*
 * Decodes baseball packets only when byte 4 equals 0xF7, reading balls, strikes, outs, inning,
 * runs, at-bat and a flag from fixed offsets into one reused BaseballSoftball object. Any other
 * packet leaves every field except EventId as the last matching packet set it, and the same object
 * is returned.
 */
namespace Zalvimex.Core.Decoders.Nevco.Main
{
    using Contracts;
    using Decoders.Utilities;

    public class BaseballMPCXCode706Decoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball _sport;

        public BaseballMPCXCode706Decoder()
        {
            _sport = new BaseballSoftball();
        }
        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;
            if (packet[4] == 0xF7)
            {
                _sport.Balls = BcdZeroBlank(packet[7], 0);
                _sport.Strikes = BcdZeroBlank(packet[9], 0);
                _sport.Outs = BcdZeroBlank(packet[27], 0);
                // This layout carries no top/bottom or inning tens, so those are forced blank,
                // leaving a single inning digit.
                _sport.TopBottomInning = ' ';
                _sport.TopOfInning = ' ';
                _sport.BottomOfInning = ' ';
                _sport.InningTens = ' ';
                _sport.InningOnes = Bcd(packet[19], 0);
                _sport.GuestRunTens = Bcd(packet[33], 0);
                _sport.GuestRunOnes = BcdZeroBlank(packet[31], 0);
                _sport.HomeRunTens = Bcd(packet[15], 0);
                _sport.HomeRunOnes = BcdZeroBlank(packet[13], 0);
                _sport.AtBatTens = Bcd(packet[5], 0);
                _sport.AtBatOnes = Bcd(packet[3], 0);
                switch (packet[29])
                {
                    case 0xFC:
                        _sport.ErrorFlag = 'E';
                        break;
                    // 0xF3 and 0xFF both give 'H', 0xFC gives 'E', and any other byte clears the
                    // flag.
                    case 0xF3:
                    case 0xFF:
                        _sport.ErrorFlag = 'H';
                        break;
                    default:
                        _sport.ErrorFlag = ' ';
                        break;
                }
            }
       
            return _sport;
        }
    }
}
