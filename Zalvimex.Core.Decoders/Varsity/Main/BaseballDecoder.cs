/*
 * Decodes main-format Varsity baseball packets into one BaseballSoftball entity, which is reused
 * and returned on every call. Byte 0 is the packet length and byte 1 the field code of the first
 * data byte. Each following byte belongs to the next code, so one packet can update a run of
 * consecutive fields. The entity is never cleared, so fields a packet does not reach keep their
 * earlier values.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.Varsity.Main
{
    class BaseballDecoder : DecoderCommon, IDecoder
    {
        private readonly BaseballSoftball Sport;
        public BaseballDecoder()
        {
            Sport = new BaseballSoftball();
        }

        public Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Baseball;
            var len = packet[0];
            byte typ = packet[1];
            // Reads bytes 2 through len − 2, so the last byte counted by the length is never data,
            // and a length of 3 or less reads nothing. For example, len 6 with code 0x00 reads
            // bytes 2, 3 and 4 as home runs, guest runs and home hits.
            for (var i = 2; i < len - 1; i++)
            {
                var b = packet[i];
                switch (typ)
                {
                    case 0x00:
                        // Tens and ones come from the same byte, with the tens passed through
                        // BlankZero with a space.
                        Sport.HomeRunTens = BlankZero(Dec(b, 1), ' ');
                        Sport.HomeRunOnes = Dec(b, 0);
                        break;
                    case 0x01:
                        Sport.GuestRunTens = BlankZero(Dec(b, 1), ' ');
                        Sport.GuestRunOnes = Dec(b, 0);
                        break;
                    case 0x02:
                        Sport.HomeHitsTens = BlankZero(Dec(b, 1), ' ');
                        Sport.HomeHitsOnes = Dec(b, 0);
                        break;
                    case 0x03:
                        Sport.GuestHitsTens = BlankZero(Dec(b, 1), ' ');
                        Sport.GuestHitsOnes = Dec(b, 0);
                        break;
                    case 0x04:
                        Sport.HomeErrors = Dec(b, 0);
                        break;
                    case 0x05:
                        Sport.GuestErrors = Dec(b, 0);
                        break;
                    case 0x06:
                        Sport.InningTens = BlankZero(Dec(b, 1), ' ');
                        Sport.InningOnes = Dec(b, 0);
                        break;
                    // Codes 0x07, 0x08, 0x0c and 0x0d have no case and fall to default. They still
                    // advance the code, so bytes in those positions are skipped.
                    case 0x09:
                        Sport.Balls = Dec(b, 0);
                        break;
                    case 0x0a:
                        Sport.Strikes = Dec(b, 0);
                        break;
                    case 0x0b:
                        Sport.Outs = Dec(b, 0);
                        break;
                    case 0x0e:
                        // At-bat digits go through Bcd with 'A' rather than Dec.
                        Sport.AtBatTens = Bcd(b, 1, 'A');
                        Sport.AtBatOnes = Bcd(b, 0, 'A');
                        break;
                    case 0x0f:
                        // Only 0x0c ('H') and 0x0d ('E') set a flag, and any other byte leaves it
                        // as a space.
                        Sport.ErrorFlag = ' ';
                        if (b == 0x0c) Sport.ErrorFlag = 'H';
                        if (b == 0x0d) Sport.ErrorFlag = 'E';
                        break;
                    case 0x10:
                        // Codes 0x10 to 0x19 are home innings 1 to 10, and 0x1a to 0x23 are guest
                        // innings 1 to 10, one byte each.
                        Sport.HomeInning1 = Dec(b, 0);
                        break;
                    case 0x11:
                        Sport.HomeInning2 = Dec(b, 0);
                        break;
                    case 0x12:
                        Sport.HomeInning3 = Dec(b, 0);
                        break;
                    case 0x13:
                        Sport.HomeInning4 = Dec(b, 0);
                        break;
                    case 0x14:
                        Sport.HomeInning5 = Dec(b, 0);
                        break;
                    case 0x15:
                        Sport.HomeInning6 = Dec(b, 0);
                        break;
                    case 0x16:
                        Sport.HomeInning7 = Dec(b, 0);
                        break;
                    case 0x17:
                        Sport.HomeInning8 = Dec(b, 0);
                        break;
                    case 0x18:
                        Sport.HomeInning9 = Dec(b, 0);
                        break;
                    case 0x19:
                        Sport.HomeInning10 = Dec(b, 0);
                        break;
                    case 0x1a:
                        Sport.GuestInning1 = Dec(b, 0);
                        break;
                    case 0x1b:
                        Sport.GuestInning2 = Dec(b, 0);
                        break;
                    case 0x1c:
                        Sport.GuestInning3 = Dec(b, 0);
                        break;
                    case 0x1d:
                        Sport.GuestInning4 = Dec(b, 0);
                        break;
                    case 0x1e:
                        Sport.GuestInning5 = Dec(b, 0);
                        break;
                    case 0x1f:
                        Sport.GuestInning6 = Dec(b, 0);
                        break;
                    case 0x20:
                        Sport.GuestInning7 = Dec(b, 0);
                        break;
                    case 0x21:
                        Sport.GuestInning8 = Dec(b, 0);
                        break;
                    case 0x22:
                        Sport.GuestInning9 = Dec(b, 0);
                        break;
                    case 0x23:
                        Sport.GuestInning10 = Dec(b, 0);
                        break;
                    case 0x29:
                        // A byte of 0x01 marks the bottom and sets TopBottomInning to 'B'. Any
                        // other value only blanks the marker, so TopBottomInning keeps its old
                        // value. Code 0x2a works the same way with 'T'.
                        if (b == 0x01)
                        {
                            Sport.BottomOfInning = '.';
                            Sport.TopBottomInning = 'B';
                        }
                        else
                        {
                            Sport.BottomOfInning = ' ';
                        }
                        break;
                    case 0x2a:
                        if (b == 0x01)
                        {
                            Sport.TopOfInning = '.';
                            Sport.TopBottomInning = 'T';
                        }
                        else
                        {
                            Sport.TopOfInning = ' ';
                        }
                        break;
                    default:
                        break;
                }
                // Advancing the code once per byte is what maps consecutive data bytes onto
                // consecutive fields.
                typ++;
            }
            return Sport;
        }
    }
}
