/*
 * Decodes two kinds of volleyball frame into a reused Volleyball object. A 32-byte frame starting
 * 0x3F 0xD0 carries the two team names as text. Any other frame is a run of two-byte items, each
 * packing a 12-bit field code and a 4-bit value, that update scores, games won, timeouts, game and
 * clock digits. Fields that no item touches keep their values from earlier frames.
 */
using System;
using System.Text;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{
    public class VolleyballDecoder : DecoderCommon, IDecoder, IDisposable
    {
        private readonly Contracts.Volleyball _sport;
        public VolleyballDecoder()
        {
            _sport = new Contracts.Volleyball();
        }

        public Contracts.Sport Decode(byte[] packet)
        {
            _sport.EventId = EventType.Volleyball;

            if (packet.Length == 32 && packet[0] == 0x3F && packet[1] == 0xD0)
            {
                // If no terminator appears before the end of the frame, the index overruns and the
                // exception is printed. A failure in the home loop leaves both names unchanged; a
                // failure in the guest loop changes only the home name.
                try
                {
                    var sb = new StringBuilder();
                    // The home name runs from byte 6 up to a 0x00 or 0x0A byte. The i++ below
                    // skips that terminator. The guest name then runs to 0x00 or 0x0D, with 0x0A
                    // bytes dropped.
                    var i = 6;
                    for (; packet[i] != 0x00 && packet[i] != 0x0A; i++)
                        sb.Append((char)packet[i]);
                    _sport.HomeTeamName = sb.ToString();

                    sb.Clear();
                    i++;
                    for (; packet[i] != 0x00 && packet[i] != 0x0D; i++)
                        if (packet[i] != 0x0A)
                            sb.Append((char)packet[i]);
                    _sport.GuestTeamName = sb.ToString();
                }
                catch (Exception e)
                {
                    Debug.Print("FairPlay MP80 - " + e.Message + e.StackTrace);
                }
            }
            else
            {
                // For a 10-byte frame i runs from 0 to 3, reading pairs at offsets 0, 2, 4 and 6.
                for (int i = 0; i < ((packet.Length / 2) - 1); i++)
                {
                    var offset = i * 2;
                    // The field code is the first byte plus the high nibble of the second, and the
                    // value is the low nibble. Example: 0x07 0x95 gives code 0x079 and value 5,
                    // setting HomeGamesWon. Likewise 0x00 0x73 gives code 0x007 and value 3.
                    var code = (packet[offset] << 8 | (packet[offset + 1] & 0xF0)) >> 4;
                    var data = (byte)(packet[offset + 1] & 0x0F);

                    switch (code)
                    {
                        case 0x007: // Clock Minutes Tens/Second Tens
                            // Codes 0x007 to 0x009 depend on ClockMode, which only code 0x00A
                            // sets, so a mode change applies to clock items after it, in this
                            // frame or later ones. In ':' mode the four codes fill minutes tens,
                            // minutes ones, seconds tens and seconds ones. In '.' mode, 0x007 and
                            // 0x008 fill the seconds digits with zeroed minutes, and 0x009 fills
                            // tenths.
                            if (_sport.ClockMode == ':')
                                _sport.ClockMinutesTens = Bcd(data, false);
                            else
                            {
                                _sport.ClockMinutesTens = '0';
                                _sport.ClockSecondTens = Bcd(data, false);
                            }
                            break;

                        case 0x008: // Clock Minutes Ones/Second Ones
                            if (_sport.ClockMode == ':')
                                _sport.ClockMinutesOnes = Bcd(data, false);
                            else
                            {
                                _sport.ClockMinutesOnes = '0';
                                _sport.ClockSecondOnes = Bcd(data, false);
                            }
                            break;

                        case 0x009: // Clock Tenths/Second Tens
                            if (_sport.ClockMode == ':')
                            {
                                _sport.ClockSecondTens = Bcd(data, false);
                                _sport.ClockTenthsSecond = '0';
                            }
                            else
                                _sport.ClockTenthsSecond = Bcd(data, false);
                            break;

                        case 0x00A: // Clock Min/Second Ones
                            // A value whose Bcd digit is blank selects '.' and writes no digit.
                            // Any other value selects ':' and supplies the seconds ones digit.
                            _sport.ClockMode = Bcd(data, false) == ' ' ? '.' : ':';
                            if (_sport.ClockMode == ':')
                                _sport.ClockSecondOnes = Bcd(data, false);
                            break;

                        case 0x002: // USA Volleyball Home Set Wins Tens  // tens/ones are 180 degrees opposite as bcd_8800_8801
                            _sport.HomeScoreTens = Bcd(data, false);
                            break;

                        case 0x001: // USA Volleyball Home Set Wins Ones
                            _sport.HomeScoreOnes = Bcd(data, false);
                            break;

                        case 0x079: // Fairplay Home Games Won
                            _sport.HomeGamesWon = Bcd(data, false);
                            break;

                        case 0x013: // Score box timeout for847 Home
                            _sport.HomeTimeout = Bcd(data, false);
                            break;

                        case 0x005: // USA Volleyball Guest Set Wins Tens
                            _sport.GuestScoreTens = Bcd(data, false);
                            break;

                        case 0x004: // USA Volleyball Guest Set Wins Ones
                            _sport.GuestScoreOnes = Bcd(data, false);
                            break;

                        case 0x14:
                            _sport.GuestTimeout = Bcd(data, false);
                            break;

                        case 0x07A: // Fairplay Guest Games Won
                            _sport.GuestGamesWon = Bcd(data, false);
                            break;

                        case 0x24:   // some sort of flag that enables/disables outputting of the score are used to overlay host plays over the score
                            _sport.Game = Bcd(data, false);
                            break;

                        // Unrecognised codes are skipped without error.
                        default:
                            break;
                    }
                }
            }

            return _sport;
        }
    }
}
