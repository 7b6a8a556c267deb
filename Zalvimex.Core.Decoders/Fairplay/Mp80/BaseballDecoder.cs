/*
 * Applies one scoreboard packet to a BaseballSoftball object that lives as long as the decoder,
 * and returns that same object on every call. A 32-byte packet that begins 0x3F 0xD0 carries the
 * home and guest team names as text. Any other packet is read as a run of two-byte words, each
 * holding a 12-bit label and a 4-bit digit. Only fields whose label appears are written, so the
 * score builds up across calls and unnamed fields keep their earlier values.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    public class BaseballDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// Created once and shared by every Decode call; because Decode returns this reference, a
        /// caller holding an earlier result sees later packets change it.
        /// </summary>
        private readonly BaseballSoftball _sport;

        public BaseballDecoder()
        {
            _sport = new BaseballSoftball();
        }

        public Sport Decode(byte[] packet)
        {
            // Set on every call, so the event type is right whichever packet shape arrives.
            _sport.EventId = EventType.Baseball;

            const int size = 2;

            // Count of whole two-byte words; an odd trailing byte is dropped by the integer
            // division, so 7 bytes give 3.
            var length = packet.Length / size;

            // The name packet must be exactly 32 bytes with this header; a 31- or 33-byte packet
            // with the same first two bytes falls through to the word decoder instead.
            if (packet.Length == 32 && packet[0] == 0x3F && packet[1] == 0xD0)
            {
                try
                {
                    var str = new System.Text.StringBuilder();

                    ushort i;

                    // The home name starts at byte 6 and runs up to a 0x00 or a line feed (0x0A);
                    // each byte becomes the char with the same code.
                    for (i = 6; packet[i] != 0x00 && packet[i] != 0x0A; i++)
                    {
                        str.Append((char) packet[i]);
                    }

                    // Stored as soon as its terminator is found, so if reading the guest name
                    // fails, the new home name is still kept.
                    _sport.HomeTeamName = str.ToString();
                    str.Clear();

                    // Steps past the byte that ended the home name, so the guest loop does not
                    // stop on it at once.
                    i++;

                    // The guest name ends at 0x00 or a carriage return (0x0D); line feeds inside
                    // this span are skipped instead of ending the name.
                    for (; packet[i] != 0x00 && packet[i] != 0x0D; i++)
                    {
                        if (packet[i] != 0x0A)
                        {
                            str.Append((char) packet[i]);
                        }
                    }

                    _sport.GuestTeamName = str.ToString();
                }
                catch (System.Exception e)
                {
                    // If no terminator appears before the end of the 32 bytes, indexing runs past
                    // the array and lands here; the message and stack trace are logged, and any
                    // names already stored stay as they are.
                    Debug.Print("FairPlay MP80 - " + e.Message + e.StackTrace);
                }
            }
            else
            {
                // Runs while i < length - 1, so with length words only words 0 to length - 2 are
                // decoded and the final word is never read.
                for (var i = 0; i < length - 1; i++)
                {
                    var offset = i * 2;

                    // The first byte and the high nibble of the second form the 12-bit label:
                    // bytes 0x02 0x95 give (0x0200 | 0x90) >> 4 = 0x29, the Balls label.
                    var labelInt = ((packet[offset] << 8) | (packet[offset + 1] & 0xF0)) >> 4;

                    // The low nibble of the second byte is the digit; for bytes 0x02 0x95 it is 5,
                    // which is passed to Bcd.
                    var value = (byte) (packet[offset + 1] & 0x0F);

                    // A label not listed here is ignored, and that word leaves the object
                    // untouched.
                    switch (labelInt)
                    {
                        case 0x29:
                            _sport.Balls = Bcd(value);
                            break;
                        case 0x2A:
                            _sport.Strikes = Bcd(value);
                            break;
                        case 0x2B:
                            _sport.Outs = Bcd(value);
                            break;
                        // Runs, hits, at-bat and inning numbers each arrive as separate tens and
                        // ones digits under their own labels.
                        case 0x02:
                            _sport.HomeRunTens = Bcd(value);
                            break;
                        case 0x01:
                            _sport.HomeRunOnes = Bcd(value);
                            break;
                        case 0x05:
                            _sport.GuestRunTens = Bcd(value);
                            break;
                        case 0x04:
                            _sport.GuestRunOnes = Bcd(value);
                            break;
                        case 0x2F:
                            _sport.GuestHitsTens = Bcd(value);
                            break;
                        case 0x30:
                            _sport.GuestHitsOnes = Bcd(value);
                            break;
                        case 0x31:
                            _sport.HomeHitsTens = Bcd(value);
                            break;
                        case 0x32:
                            _sport.HomeHitsOnes = Bcd(value);
                            break;
                        case 0x91:
                            _sport.GuestErrors = Bcd(value);
                            break;
                        case 0x92:
                            _sport.HomeErrors = Bcd(value);
                            break;
                        case 0x2D:
                            _sport.AtBatTens = Bcd(value);
                            break;
                        case 0x2E:
                            _sport.AtBatOnes = Bcd(value);
                            break;
                        case 0x2C:
                            _sport.InningTens = Bcd(value);
                            break;
                        case 0x24:
                            _sport.InningOnes = Bcd(value);
                            break;
                        // Label 0x104, sent as bytes 0x10 0x4n, carries the half-inning flag
                        // instead of a number.
                        case 0x104:
                            {
                                // A value whose Bcd result equals the character '1' means bottom
                                // of the inning; any other value means top.
                                if (Bcd(value) == '1')
                                {
                                    // The dot goes on the indicator that matches the half and the
                                    // other indicator gets a space, so only one of the two shows a
                                    // mark.
                                    _sport.TopBottomInning = 'B';
                                    _sport.TopOfInning = ' ';
                                    _sport.BottomOfInning = '.';
                                }
                                else
                                {
                                    _sport.TopBottomInning = 'T';
                                    _sport.TopOfInning = '.';
                                    _sport.BottomOfInning = ' ';
                                }

                                break;
                            }
                        // The ten per-inning scores for each team use labels that are not in
                        // inning order; for example, guest inning 1 is 0x109 and guest inning 3 is
                        // 0xF7.
                        case 0x109:
                            _sport.GuestInning1 = Bcd(value);
                            break;
                        case 0x107:
                            _sport.GuestInning2 = Bcd(value);
                            break;
                        case 0xF7:
                            _sport.GuestInning3 = Bcd(value);
                            break;
                        case 0xF5:
                            _sport.GuestInning4 = Bcd(value);
                            break;
                        case 0xBC:
                            _sport.GuestInning5 = Bcd(value);
                            break;
                        case 0xBD:
                            _sport.GuestInning6 = Bcd(value);
                            break;
                        case 0xBE:
                            _sport.GuestInning7 = Bcd(value);
                            break;
                        case 0xBF:
                            _sport.GuestInning8 = Bcd(value);
                            break;
                        case 0xC0:
                            _sport.GuestInning9 = Bcd(value);
                            break;
                        case 0xDB:
                            _sport.GuestInning10 = Bcd(value);
                            break;
                        case 0xFD:
                            _sport.HomeInning1 = Bcd(value);
                            break;
                        case 0x100:
                            _sport.HomeInning2 = Bcd(value);
                            break;
                        case 0x128:
                            _sport.HomeInning3 = Bcd(value);
                            break;
                        case 0x116:
                            _sport.HomeInning4 = Bcd(value);
                            break;
                        case 0xC7:
                            _sport.HomeInning5 = Bcd(value);
                            break;
                        case 0xC8:
                            _sport.HomeInning6 = Bcd(value);
                            break;
                        case 0xC9:
                            _sport.HomeInning7 = Bcd(value);
                            break;
                        case 0xCB:
                            _sport.HomeInning8 = Bcd(value);
                            break;
                        case 0xCC:
                            _sport.HomeInning9 = Bcd(value);
                            break;
                        case 0xDC:
                            _sport.HomeInning10 = Bcd(value);
                            break;
                    }
                }
            }

            // Also returned after a name packet that failed to parse, carrying whatever fields
            // were set before the failure.
            return _sport;
        }
    }
}
