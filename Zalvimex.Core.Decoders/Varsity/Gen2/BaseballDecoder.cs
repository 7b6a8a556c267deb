/*
 * Decodes baseball packets into one BaseballSoftball object that is created in the constructor and
 * returned from every call, so fields a packet does not set keep their previous values. Only a
 * packet of at most 62 bytes whose command byte at offset 5 is 0x00 changes anything: runs and
 * inning come from bytes 11, 12 and 17, the count from bytes 27 to 29, the at-bat digits from byte
 * 32 and a flag from byte 33.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2 {
    internal class BaseballDecoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball Sport;
        public BaseballDecoder()
        {
            Sport = new BaseballSoftball();
        }

        public Sport Decode(byte[] packet)
        {
            Sport.EventId = Utilities.EventType.Baseball;
            // This byte is read before the length check, so every packet needs at least six bytes.
            byte command = packet[5];

            if (packet.Length <= 62)
            {
                switch (command)
                {
                    case 0x00:
                        Sport.HomeRunTens = Dec3(packet[11], 1).BlankZero();
                        Sport.HomeRunOnes = Dec3(packet[11], 0);
                        Sport.GuestRunTens = Dec3(packet[12], 1).BlankZero();
                        Sport.GuestRunOnes = Dec3(packet[12], 0);
                        Sport.InningTens = Dec3(packet[17], 1).BlankZero();
                        Sport.InningOnes = Dec3(packet[17], 0);

                        Sport.Balls = Dec3(packet[27], 0);
                        Sport.Strikes = Dec3(packet[28], 0);
                        Sport.Outs = Dec3(packet[29], 0);

                        Sport.AtBatTens = Bcd(packet[32], 1, 'F');
                        Sport.AtBatOnes = Bcd(packet[32], 0, 'F');
                        // 0xac sets 'H', 0xad sets 'E' and any other value sets a blank.
                        switch (packet[33])
                        {
                            case 0xac:
                                Sport.ErrorFlag = 'H';
                                break;
                            case 0xad:
                                Sport.ErrorFlag = 'E';
                                break;
                            default:
                                Sport.ErrorFlag = ' ';
                                break;
                        }
                        break;
                }
            }

            return Sport;
        }
    }
}
