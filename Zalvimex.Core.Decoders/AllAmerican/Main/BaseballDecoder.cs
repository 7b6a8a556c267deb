/*
 * Decodes baseball packets into one BaseballSoftball object that is kept and returned on every
 * call, choosing fields by the packet type in byte 9. Type 0x11 fills the live game state and type
 * 0x22 fills runs per inning, so a caller sees both only after each type has arrived, and values
 * from older packets persist until overwritten.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Sport = Zalvimex.Core.Decoders.Contracts.BaseballSoftball;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
{
    public class BaseballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and reused, so fields the current packet does not set keep their earlier
        /// values.
        /// </summary>
        readonly Sport _sport;

        public BaseballDecoder()
        {
            _sport = new Sport();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            // Set on every call, even when byte 9 matches neither type and nothing else changes.
            _sport.EventId = EventType.Baseball;

            // load data in bcd format

            if (packet[9] == 0x11) // Baseball 0x11
            {
                // Several bytes are read twice, once with a second argument of 1 and once without,
                // to give paired values such as strikes and outs from byte 17 or the two inning
                // digits from byte 14.
                _sport.Balls = Bcd(packet[18]);
                _sport.Strikes = Bcd(packet[17], 1);
                _sport.Outs = Bcd(packet[17]);
                _sport.InningTens = Bcd(packet[14], 1);
                _sport.InningOnes = Bcd(packet[14]);
                _sport.GuestErrorNumber = Bcd(packet[27]);
                _sport.GuestRunTens = Bcd(packet[12], 1);
                _sport.GuestRunOnes = Bcd(packet[12]);
                _sport.HomeRunTens = Bcd(packet[10], 1);
                _sport.HomeRunOnes = Bcd(packet[10]);
                _sport.GuestHitsTens = Bcd(packet[22], 1);
                _sport.GuestHitsOnes = Bcd(packet[22]);
                _sport.HomeHitsTens = Bcd(packet[21], 1);
                _sport.HomeHitsOnes = Bcd(packet[21]);
                _sport.GuestErrors = Bcd(packet[16]);
                _sport.HomeErrors = Bcd(packet[16], 1);

                // Bit 0 of byte 13 set means top of the inning; the dot marks which half is shown.
                if ((packet[13] & 0x01) != 0)
                {
                    _sport.TopBottomInning = 'T';
                    _sport.TopOfInning = '.';
                    _sport.BottomOfInning = ' ';
                }
                else
                {
                    _sport.TopBottomInning = 'B';
                    _sport.TopOfInning = ' ';
                    _sport.BottomOfInning = '.';
                }

                _sport.AtBatTens = Bcd(packet[20], 1);
                _sport.AtBatOnes = Bcd(packet[20]);
            }

            // load guest inning runs
            if (packet[9] == 0x22)
            {
                // Guest runs for innings 1 to 10 sit in bytes 10 to 19 and home runs in bytes 20
                // to 29, one byte per inning, so this packet must be at least 30 bytes long.
                _sport.GuestInning1 = Bcd(packet[10]);
                _sport.GuestInning2 = Bcd(packet[11]);
                _sport.GuestInning3 = Bcd(packet[12]);
                _sport.GuestInning4 = Bcd(packet[13]);
                _sport.GuestInning5 = Bcd(packet[14]);
                _sport.GuestInning6 = Bcd(packet[15]);
                _sport.GuestInning7 = Bcd(packet[16]);
                _sport.GuestInning8 = Bcd(packet[17]);
                _sport.GuestInning9 = Bcd(packet[18]);
                _sport.GuestInning10 = Bcd(packet[19]);

                _sport.HomeInning1 = Bcd(packet[20]);
                _sport.HomeInning2 = Bcd(packet[21]);
                _sport.HomeInning3 = Bcd(packet[22]);
                _sport.HomeInning4 = Bcd(packet[23]);
                _sport.HomeInning5 = Bcd(packet[24]);
                _sport.HomeInning6 = Bcd(packet[25]);
                _sport.HomeInning7 = Bcd(packet[26]);
                _sport.HomeInning8 = Bcd(packet[27]);
                _sport.HomeInning9 = Bcd(packet[28]);
                _sport.HomeInning10 = Bcd(packet[29]);
            }

            return _sport;
        }
    }
}
