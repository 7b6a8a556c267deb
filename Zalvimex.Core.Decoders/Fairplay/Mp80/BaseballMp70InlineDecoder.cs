/*
 * Decodes a scoreboard packet into one long-lived BaseballSoftball object and returns that same
 * object each time. A 32-byte packet with header 0x3F 0xD0 carries the two team names. Other
 * packets are read as two-byte words, each a 12-bit label plus a 4-bit digit. Unlike
 * BaseballDecoder, this class has no cases for the inning digits. After every packet, including
 * name packets, those digits are overwritten with the first two entries that
 * DecoderCommon.TopBottomInning2 returns for the decoded object.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    /// <summary>
    /// No access modifier is given, so the class is internal and is visible only inside its own
    /// assembly.
    /// </summary>
    class BaseBallMp70InlineDecoder : DecoderCommon, IDecoder
    {
        /// <summary>
        /// The single result object; every call writes into it and returns it, so earlier results
        /// change as new packets arrive.
        /// </summary>
        private readonly BaseballSoftball _sport;

        public BaseBallMp70InlineDecoder()
        {
            _sport = new BaseballSoftball();
        }

        public Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Baseball;

            const int size = 2;

            // Number of whole two-byte words; any odd last byte is left out, so a 9-byte packet
            // gives 4.
            var length = packet.Length / size;

            // Only an exact 32-byte length with both header bytes selects the name path; any other
            // packet goes to the word loop.
            if (packet.Length == 32 && packet[0] == 0x3F && packet[1] == 0xD0)
            {
                try
                {
                    var str = new System.Text.StringBuilder();

                    ushort i;

                    // The home name is read from byte 6 up to the first 0x00 or line feed; each
                    // byte becomes the char with the same code.
                    for (i = 6; packet[i] != 0x00 && packet[i] != 0x0A; i++)
                    {
                        str.Append((char)packet[i]);
                    }

                    _sport.HomeTeamName = str.ToString();
                    str.Clear();

                    // Skips the byte that ended the home name; without this step, the guest loop
                    // would stop on that byte if it was a 0x00.
                    i++;

                    // The guest name stops at 0x00 or a carriage return; any line feed met on the
                    // way is dropped instead of ending the name.
                    for (; packet[i] != 0x00 && packet[i] != 0x0D; i++)
                    {
                        if (packet[i] != 0x0A)
                        {
                            str.Append((char)packet[i]);
                        }
                    }

                    _sport.GuestTeamName = str.ToString();
                }
                catch (System.Exception e)
                {
                    // Reached when a name has no terminator inside the packet and the index runs
                    // off the end; the error is logged and decoding continues to the inning step
                    // below.
                    Debug.Print("FairPlay MP80 - " + e.Message + e.StackTrace);
                }
            }
            else
            {
                // The loop bound stops at length - 2, so the last word of the packet is never
                // decoded.
                for (var i = 0; i < length - 1; i++)
                {
                    var offset = i * 2;

                    // High byte and top nibble of the low byte form the label: bytes 0x2A 0xB3
                    // give (0x2A00 | 0xB0) >> 4 = 0x2AB, which matches no case, while 0x02 0xA3
                    // gives 0x2A, the Strikes label, with digit 3.
                    var labelInt = ((packet[offset] << 8) | (packet[offset + 1] & 0xF0)) >> 4;

                    var value = (byte)(packet[offset + 1] & 0x0F);

                    // Labels 0x2C and 0x24 fall through unmatched here, because the inning digits
                    // are filled in after the loop.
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
                        // Half-inning flag: a Bcd result equal to '1' sets bottom with the dot on
                        // BottomOfInning; anything else sets top with the dot on TopOfInning.
                        case 0x104:
                            {
                                if (Bcd(value) == '1')
                                {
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
                        // Inning-by-inning scores use labels out of numeric order, so each team's
                        // ten innings must be matched one label at a time.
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

            // Called on every packet after the fields are updated, so the inning digits reflect
            // the half-inning flag and other values set just above.
            var inningPacket = DecoderCommon.TopBottomInning2(_sport);

            // Inning digits come from the helper's result instead of from packet labels.
            _sport.InningTens = inningPacket[0];

            _sport.InningOnes = inningPacket[1];

            // The same object is returned on every call, whichever packet shape was decoded.
            return _sport;
        }
    }
}
