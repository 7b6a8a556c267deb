/*
 * Decodes one basketball scoreboard packet by writing the fields it carries into the inherited
 * Sport object, then returns that object. The byte at index 6 selects a group of fields (clock,
 * scores and counts, team names, indicator flags) and the byte at index 7 selects the field within
 * that group. A pair that matches no case changes nothing except EventId. Each field is written
 * only when dataleng, derived from packet[1], reaches past the byte being read, so a short message
 * updates fewer fields instead of failing. Fields that a given packet does not carry are not
 * assigned here.
 */
using System.Linq;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    using Contracts;
    using Utilities;

    internal class Basketball5500Decoder : DecoderBase<Basketball>
    {
        /// <summary>
        /// packet[1], packet[6] and packet[7] are read without any length check, so the array needs
        /// at least 8 bytes. The later guards test the declared length in packet[1], not
        /// packet.Length.
        /// </summary>
        public override Sport Decode(byte[] packet)
        {
            Sport.EventId = EventType.Basketball;

            // The declared length plus five gives the highest index the message claims to fill,
            // plus one. For example, packet[1] = 16 gives dataleng 21, which passes the "> 20"
            // clock guard; packet[1] = 6 gives 11, which is too short to read packet[10].
            var dataleng = packet[1] + 5;

            switch (packet[6])
            {
                case 0x11:
                    {
                        switch (packet[7])
                        {
                            case 0x01:
                                // Only these two values change the running/stopped flag. Any other
                                // byte at index 13 leaves InternalClockStatus as it was.
                                switch (packet[13])
                                {
                                    case 0x30:
                                        Sport.InternalClockStatus = 'S';
                                        break;
                                    case 0x43:
                                        Sport.InternalClockStatus = 'R';
                                        break;
                                }
                                // Clock digits need packet[1] to be at least 16. packet[19] then
                                // selects one of two digit layouts, and any other value writes no
                                // clock fields.
                                if (dataleng > 20)
                                {
                                    switch (packet[19])
                                    {
                                        case 0x2E: //Mode = '.'
                                            // In this layout the minute digits are forced to '0'.
                                            // Seconds come from bytes 17 and 18 and tenths from
                                            // byte 20.
                                            Sport.ClockMinutesTens = '0';
                                            Sport.ClockMinutesOnes = '0';
                                            if (dataleng > 18) Sport.ClockSecondTens = DecoderCommon.Ascii(packet[17]);
                                            if (dataleng > 19) Sport.ClockSecondOnes = DecoderCommon.Ascii(packet[18]);
                                            if (dataleng > 17) Sport.ClockMode = '.';
                                            if (dataleng > 19) Sport.ClockTenthsSecond = DecoderCommon.Ascii(packet[20]);
                                            break;
                                        case 0x20: //Mode = ':'
                                            // Here minutes come from bytes 14 and 15 and seconds
                                            // from 17 and 18. Tenths are fixed to '0', so a
                                            // display switching between the two layouts never
                                            // keeps a stale tenths digit.
                                            if (dataleng > 15) Sport.ClockMinutesTens = DecoderCommon.Ascii(packet[14]);
                                            if (dataleng > 16) Sport.ClockMinutesOnes = DecoderCommon.Ascii(packet[15]);
                                            if (dataleng > 17) Sport.ClockMode = ':';
                                            if (dataleng > 18) Sport.ClockSecondTens = DecoderCommon.Ascii(packet[17]);
                                            if (dataleng > 19) Sport.ClockSecondOnes = DecoderCommon.Ascii(packet[18]);
                                            Sport.ClockTenthsSecond = '0';
                                            break;
                                    }
                                }
                                break;
                            case 0x04:
                                // Two shot clock digits are taken from bytes 10 and 11.
                                if (dataleng > 11) Sport.ShotClockSecondTens = DecoderCommon.Ascii(packet[10]);
                                if (dataleng > 13) Sport.ShotClockSecondOnes = DecoderCommon.Ascii(packet[11]);
                                break;
                        }
                    }
                    break;
                case 0x21:
                    {
                        switch (packet[7])
                        {
                            case 0x02:
                                // packet[9] selects where the three guest score digits sit: bytes
                                // 10 to 12 for 0x20, and bytes 14 to 16 for 0x9B. Any other value
                                // leaves the score unchanged. The home case below uses the same
                                // layout.
                                switch (packet[9])
                                {
                                    case 0x20:
                                        if (dataleng > 11) Sport.GuestScoreHundreds = DecoderCommon.Ascii(packet[10]);
                                        if (dataleng > 12) Sport.GuestScoreTens = DecoderCommon.Ascii(packet[11]);
                                        if (dataleng > 13) Sport.GuestScoreOnes = DecoderCommon.Ascii(packet[12]);
                                        break;
                                    case 0x9B:
                                        if (dataleng > 15) Sport.GuestScoreHundreds = DecoderCommon.Ascii(packet[14]);
                                        if (dataleng > 16) Sport.GuestScoreTens = DecoderCommon.Ascii(packet[15]);
                                        if (dataleng > 17) Sport.GuestScoreOnes = DecoderCommon.Ascii(packet[16]);
                                        break;
                                }
                                break;
                            case 0x01:
                                switch (packet[9])
                                {
                                    case 0x20:
                                        if (dataleng > 11) Sport.HomeScoreHundreds = DecoderCommon.Ascii(packet[10]);
                                        if (dataleng > 12) Sport.HomeScoreTens = DecoderCommon.Ascii(packet[11]);
                                        if (dataleng > 13) Sport.HomeScoreOnes = DecoderCommon.Ascii(packet[12]);

                                        break;
                                    case 0x9B:
                                        if (dataleng > 15) Sport.HomeScoreHundreds = DecoderCommon.Ascii(packet[14]);
                                        if (dataleng > 16) Sport.HomeScoreTens = DecoderCommon.Ascii(packet[15]);
                                        if (dataleng > 17) Sport.HomeScoreOnes = DecoderCommon.Ascii(packet[16]);
                                        break;
                                }
                                break;
                            case 0x0A:
                                // Each timeout count and the period are a single character taken
                                // from byte 10.
                                if (dataleng > 11) Sport.GuestTimeouts = DecoderCommon.Ascii(packet[10]);

                                break;
                            case 0x06:
                                if (dataleng > 11) Sport.HomeTimeouts = DecoderCommon.Ascii(packet[10]);

                                break;
                            case 0x0B:
                                if (dataleng > 11) Sport.Period = DecoderCommon.Ascii(packet[10]);

                                break;
                            case 0x0C:
                                // Team foul counts are two characters, from bytes 9 and 10.
                                if (dataleng > 10) Sport.HomeFoulTens = DecoderCommon.Ascii(packet[9]);
                                if (dataleng > 11) Sport.HomeFoulOnes = DecoderCommon.Ascii(packet[10]);
                                break;
                            case 0x0D:
                                if (dataleng > 10) Sport.GuestFoulTens = DecoderCommon.Ascii(packet[9]);
                                if (dataleng > 11) Sport.GuestFoulOnes = DecoderCommon.Ascii(packet[10]);
                                break;
                            case 0x0E:
                                // Player number digits come from bytes 9 and 10, and that player's
                                // foul count from byte 11.
                                if (dataleng > 10) Sport.FoulPlayerTens = DecoderCommon.Ascii(packet[9]);
                                if (dataleng > 11) Sport.FoulPlayerOnes = DecoderCommon.Ascii(packet[10]);
                                if (dataleng > 12) Sport.FoulPlayerNumberOfFouls = DecoderCommon.Ascii(packet[11]);
                                break;
                        }
                    }
                    break;
                case 0x51:
                    {
                        switch (packet[7])
                        {
                            case 0x01:
                                {
                                    // The name buffer starts as eight spaces. Once reading turns
                                    // false it stays false, so every later slot stays a space even
                                    // if later bytes are valid.
                                    bool reading = true;
                                    var teamName = Enumerable.Repeat<char>((char)0x20, 8).ToArray<char>();
                                    for (int i = 0; i < 8; i++)
                                    {
                                        try
                                        {
                                            // Reading stops at the first byte of 128 or more. For
                                            // example, bytes 'A','B','C',0xFF,'D' yield "ABC"
                                            // followed by five spaces.
                                            if (reading && packet[13 + i] < 128)
                                            {
                                                teamName[i] = DecoderCommon.Ascii(packet[13 + i]);
                                            }
                                            else
                                            {
                                                reading = false;
                                            }
                                        }
                                        catch
                                        {
                                            // An index past the end of the array lands here. It
                                            // ends the name the same way a high byte does, so a
                                            // short packet still produces a space-padded name.
                                            reading = false;
                                        }
                                    }
                                    // The resulting name is always exactly eight characters,
                                    // padded with trailing spaces.
                                    Sport.HomeTeamName = new string(teamName);
                                    break;
                                }
                            case 0x02:
                                {
                                    // The guest name uses the same rules as the home name, with
                                    // the same eight-byte window starting at index 13.
                                    bool reading = true;
                                    var teamName = Enumerable.Repeat<char>((char)0x20, 8).ToArray<char>();
                                    for (int i = 0; i < 8; i++)
                                    {
                                        try
                                        {
                                            if (reading && packet[13 + i] < 128)
                                            {
                                                teamName[i] = DecoderCommon.Ascii(packet[13 + i]);
                                            }
                                            else
                                            {
                                                reading = false;
                                            }
                                        }
                                        catch
                                        {
                                            reading = false;
                                        }
                                    }
                                    Sport.GuestTeamName = new string(teamName);
                                    break;

                                }
                        }
                    }
                    break;
                case 0x31:
                    {
                        switch (packet[7])
                        {
                            case 0x03:
                                // Each flag needs dataleng above 10 so that packet[9] is inside
                                // the declared message. The byte is compared with the character
                                // '1' (value 0x31), and any other value clears the indicator to a
                                // space.
                                if (dataleng <= 10) break;
                                Sport.HomePossession = (packet[9] == '1') ? '<' : '\u0020';
                                break;
                            case 0x05:
                                if (dataleng <= 10) break;
                                Sport.GuestPossession = (packet[9] == '1') ? '>' : '\u0020';
                                break;
                            case 0x07:
                                if (dataleng <= 10) break;
                                Sport.HomeBonus = (packet[9] == '1') ? 'B' : '\u0020';
                                break;
                            case 0x09:
                                if (dataleng <= 10) break;
                                Sport.GuestBonus = (packet[9] == '1') ? 'B' : '\u0020';
                                break;
                        }
                    }
                    break;
            }

            // The same Sport instance that was written into is returned.
            return Sport;
        }
    }
}
