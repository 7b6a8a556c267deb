/*
 * Decodes a 20-byte Model3000 football frame into a Football object reused across calls, taking
 * each digit from its own byte with a single-argument Bcd call.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Sport = Zalvimex.Core.Decoders.Contracts.Football;

namespace Zalvimex.Core.Decoders.AllAmerican.Model3000
{
    // DecodeAA_CC3000_Football_253

    internal class FootballDecoder : DecoderCommon, IDecoder
    {
        readonly Sport _sport;

        public FootballDecoder()
        {
            _sport = new Sport();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            // load data in bcd format
            _sport.EventId = EventType.Football;
            // The clock is always shown as minutes and seconds, with tenths fixed at '0'.
            _sport.ClockMode = ':';
            _sport.ClockMinutesTens = Bcd(packet[18]);
            _sport.ClockMinutesOnes = Bcd(packet[17]);
            _sport.ClockSecondTens = Bcd(packet[16]);
            _sport.ClockSecondOnes = Bcd(packet[15]);
            _sport.ClockTenthsSecond = '0';

            // Bit 0 of byte 1 gives home possession and bit 1 guest; with both set the later check
            // wins, so guest shows, and with neither the previous markers stay.
            if ((packet[1] & 0x01) != 0)
            {
                _sport.HomePossession = '<';
                _sport.GuestPossession = ' ';
            }

            if ((packet[1] & 0x02) != 0)
            {
                _sport.HomePossession = ' ';
                _sport.GuestPossession = '>';
            }

            _sport.Quarter = Bcd(packet[13]);
            _sport.HomeScoreTens = Bcd(packet[3]);
            _sport.HomeScoreOnes = Bcd(packet[2]);
            _sport.GuestScoreTens = Bcd(packet[6]);
            _sport.GuestScoreOnes = Bcd(packet[5]);
            _sport.ToGoTens = Bcd(packet[9]);
            _sport.ToGoOnes = Bcd(packet[8]);
            _sport.Down = Bcd(packet[12]);
            _sport.BallOnTens = Bcd(packet[11]);
            _sport.BallOnOnes = Bcd(packet[10]);

            return _sport;
        }
    }
}
