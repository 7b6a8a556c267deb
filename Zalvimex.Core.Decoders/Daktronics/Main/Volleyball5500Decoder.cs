/*
 * Decodes a single 5500-series controller frame by dispatching on the data ID in byte 6 and then
 * on the display ID in byte 7. It writes only the fields that frame carries onto the inherited
 * Sport object and returns that object. Fields a frame does not cover keep whatever value Sport
 * already held, so a full scoreboard picture builds up only across a stream of frames. Each branch
 * reads fixed byte offsets, and most first check the length derived from byte 1. Frames with
 * unrecognised IDs change nothing except EventId.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System.Text;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    /// <summary>
    /// Protocol decoder of Daktronics 5500/5510/5520/5530 display controllers. Can't tell the
    /// difference between the four so they all seem to produce and consume equal packet frames.
    /// But could differ in case of scaling and baudrate configs.
    /// </summary>
    internal class Volleyball5500Decoder : DecoderBase<Volleyball>
    {
        /// <summary>
        /// Decode the 5500 protocol packet and populate the Sport instance with the packets.
        /// Implementation only tries to read immediate changes in the frame and does not store
        /// the state for future decoding.
        /// </summary>
        /// <param name="packet"></param>
        /// <returns></returns>
        public override Sport Decode(byte[] packet)
        {
            // Set event type
            Sport.EventId = EventType.Volleyball;

            // Determine the Data ID and Packet Length
            int packetLength = packet[1] + 5;

            // Unlike the 8500 decoders, which switch on byte 0, this format carries its data ID at
            // byte 6, and byte 0 is not read at all.
            var dataId = (int)packet[6];
            switch (dataId)
            {
                case 17:  //11
                    // packet(7) - Display ID

                    int displayValue = packet[7];
                    switch (displayValue)
                    {
                        case 1: // Clock
                            // Byte 13 is read without a length check, and a value other than 48 or
                            // 67 leaves InternalClockStatus unchanged.
                            int clockstatus = packet[13];
                            switch (clockstatus)
                            {
                                case 48: // Clock is stopped

                                    Sport.InternalClockStatus = 'S';
                                    break;
                                case 67: // Clock is running

                                    Sport.InternalClockStatus = 'R';
                                    break;
                            }

                            // The time digits are read only when packetLength is at least 21,
                            // meaning byte 1 is 16 or more, which covers index 20 used by the
                            // tenths layout.
                            if (packetLength > 20)
                            {
                                int clockmode = packet[19];
                                // Any byte 19 value other than the two handled cases leaves all
                                // clock digits and ClockMode untouched.
                                switch (clockmode)
                                {
                                    // This layout fills minutes and seconds from bytes 14, 15, 17
                                    // and 18 and skips byte 16. Tenths are forced to '0' because
                                    // this layout carries none.
                                    case 32:

                                        Sport.ClockMinutesTens = Ascii(packet[14]);
                                        Sport.ClockMinutesOnes = Ascii(packet[15]);
                                        Sport.ClockMode = ':';
                                        Sport.ClockSecondTens = Ascii(packet[17]);
                                        Sport.ClockSecondOnes = Ascii(packet[18]);
                                        Sport.ClockTenthsSecond = '0';


                                        break;
                                    // This layout has no minutes, so both minute digits become '0'
                                    // and tenths come from byte 20. For example, if Ascii yields
                                    // '4', '5' and '7' for bytes 17, 18 and 20, Sport holds
                                    // minutes 00, seconds 45 and tenths 7 with ClockMode '.'.
                                    case 46:

                                        Sport.ClockMinutesTens = '0';
                                        Sport.ClockMinutesOnes = '0';
                                        Sport.ClockSecondTens = Ascii(packet[17]);
                                        Sport.ClockSecondOnes = Ascii(packet[18]);
                                        Sport.ClockMode = '.';
                                        Sport.ClockTenthsSecond = Ascii(packet[20]);

                                        break;
                                }
                            }

                            break;
                    }

                    break;
                case 33:  //21
                    // packet(7) - Display ID

                    displayValue = packet[7];
                    switch (displayValue)
                    {
                        case 1: // Home Score
                            // Byte 9 selects where the two score digits sit: with 32 they are at
                            // 11 and 12, and with 155 they are four bytes later at 15 and 16. Any
                            // other value changes nothing.
                            switch ((int)packet[9])
                            {
                                case 32:
                                    // Index i is read only when packetLength > i + 1. For index 11
                                    // that means byte 1 must be at least 8, because 8 + 5 = 13,
                                    // which is greater than 12.
                                    if (packetLength > 12)
                                    {
                                        Sport.HomeScoreTens = Ascii(packet[11]);
                                    }

                                    if (packetLength > 13)
                                    {
                                        Sport.HomeScoreOnes = Ascii(packet[12]);
                                    }

                                    break;
                                case 155: // message that should include the score 155
                                    if (packetLength > 16)
                                    {
                                        Sport.HomeScoreTens = Ascii(packet[15]);
                                    }

                                    if (packetLength > 17)
                                    {
                                        Sport.HomeScoreOnes = Ascii(packet[16]);
                                    }

                                    break;
                            }

                            break;
                        case 2: // Guest Score
                            // Uses the same byte 9 layout selection as the home score, written to
                            // the guest fields.
                            switch ((int)packet[9])
                            {
                                case 32:
                                    if (packetLength > 12)
                                    {
                                        Sport.GuestScoreTens = Ascii(packet[11]);
                                    }

                                    if (packetLength > 13)
                                    {
                                        Sport.GuestScoreOnes = Ascii(packet[12]);
                                    }

                                    break;
                                case 155: // message that should include the score 155
                                    if (packetLength > 16)
                                    {
                                        Sport.GuestScoreTens = Ascii(packet[15]);
                                    }

                                    if (packetLength > 17)
                                    {
                                        Sport.GuestScoreOnes = Ascii(packet[16]);
                                    }

                                    break;
                            }

                            break;
                        // The single timeout digit sits at byte 10 and needs a packetLength of at
                        // least 12.
                        case 6: // Home Timeout
                            if (packetLength > 11)
                            {
                                Sport.HomeTimeout = Ascii(packet[10]);
                            }

                            break;
                        case 10: // Away Timeout
                            if (packetLength > 11)
                            {
                                Sport.GuestTimeout = Ascii(packet[10]);
                            }

                            break;
                        // Game number, like the games-won values below, is one value at byte 10.
                        case 11: // Game Number
                            if (packetLength > 11)
                            {
                                Sport.Game = Ascii(packet[10]);
                            }

                            break;
                        case 12:
                            // This guard checks for index 10, where the value is read, like the
                            // neighbouring cases.
                            if (packetLength > 11)
                            {
                                Sport.HomeGamesWon = Ascii(packet[10]);
                            }

                            break;
                        case 13:
                            if (packetLength > 11)
                            {
                                Sport.GuestGamesWon = Ascii(packet[10]);
                            }

                            break;
                    }

                    break;
                case 81:  //51
                    // packet(7) - Display ID

                    displayValue = packet[7];
                    switch (displayValue)
                    {
                        case 1: // Home Team Alphameric
                            {
                                // The flag stops appending at the first byte of 128 or more, or at
                                // the first index past the array end, so only the leading run of
                                // bytes under 128 becomes the name. For example, two bytes under
                                // 128 followed by 200 give a two-character name, even if later
                                // bytes are under 128 again.
                                bool dwTextSuccess1 = true;
                                StringBuilder txtHomeTeam = new StringBuilder();


                                // At most eight characters are taken, from bytes 13 through 20.
                                for (int i = 0; i < 8; i++)
                                {
                                    try
                                    {
                                        if (dwTextSuccess1 == true && packet[13 + i] < 128)
                                        {
                                            txtHomeTeam.Append(Ascii(packet[13 + i]));
                                        }
                                        else
                                        {
                                            dwTextSuccess1 = false;
                                        }
                                    }
                                    catch
                                    {
                                        // An index beyond the array throws here. The flag then
                                        // makes the remaining iterations skip, so a short frame
                                        // yields a shorter name instead of an exception escaping
                                        // Decode.
                                        dwTextSuccess1 = false;
                                    }
                                }

                                // The name is overwritten on every such frame, even with an empty
                                // string when byte 13 is 128 or more or the frame ends before it.
                                Sport.HomeTeamName = txtHomeTeam.ToString();
                            }

                            break;
                        case 2: // Guest Team Alphameric
                            {
                                {
                                    // Uses the same scan as the home name, applied to the guest
                                    // name.
                                    bool dwTextSuccess1 = true;
                                    StringBuilder txtGuestTeam = new StringBuilder();


                                    for (int i = 0; i < 8; i++)
                                    {
                                        try
                                        {
                                            if (dwTextSuccess1 == true && packet[13 + i] < 128)
                                            {
                                                txtGuestTeam.Append(Ascii(packet[13 + i]));
                                            }
                                            else
                                            {
                                                dwTextSuccess1 = false;
                                            }
                                        }
                                        catch
                                        {
                                            dwTextSuccess1 = false;
                                        }
                                    }

                                    Sport.GuestTeamName = txtGuestTeam.ToString();
                                }
                            }
                            break;
                    }

                    break;
                case 49:  //31
                    // packet(7) - Display ID

                    displayValue = packet[7];
                    switch (displayValue)
                    {
                        case 3:


                            // Byte 9 equal to 49 marks the home serve with '*', and any other
                            // value clears it to a space, so each frame for this display resets
                            // the indicator.
                            if (packetLength > 10)
                            {
                                if ((int)packet[9] == 49)
                                {
                                    Sport.HomeServe = '*';
                                }
                                else
                                {
                                    Sport.HomeServe = ' ';
                                }
                            }

                            break;
                        case 5:


                            // Uses the same rule as the home serve, for the guest side.
                            if (packetLength > 10)
                            {
                                if ((int)packet[9] == 49)
                                {
                                    Sport.GuestServe = '*';
                                }
                                else
                                {
                                    Sport.GuestServe = ' ';
                                }
                            }

                            break;
                    }

                    break;

            }

            // Returned for every frame, including ones no branch matched.
            return Sport;
        }
    }
}
