/*
 * Decodes a PannoneScore basketball packet into one Basketball object that is kept and returned on
 * every call, so fields a packet does not carry keep their earlier values. PacketClassification
 * turns the second packet byte into three section letters. Each handled letter fills its fields
 * through PannoneScoreBcd, which turns one nibble into a display character.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.PannoneScore.Main
{
    public class BasketballDecoder : PannoneScoreDecoderBase<Contracts.Basketball>, IDecoder
    {
        #region public Sport Decode(byte[] packet)
        public Sport Decode(byte[] packet)
        {
            SportType.EventId = Utilities.EventType.Basketball;
            PackageOffset = 0;

            // Letters B, C and I, and the null characters from an unknown flag, match no case and
            // are skipped.
            foreach (var pac in PacketClassification(packet[1]))
            {
                switch (pac)
                {
                    case 'A':
                        // The game clock sits in packet bytes 2 and 3, and the shot clock in byte
                        // 4.
                        PackageOffset = 2;

                        // A high nibble of 0xA in byte 3 selects seconds and tenths: bytes 0x45
                        // 0xA7 give 45.7 with mode '.', while 0x12 0x34 take the other branch and
                        // give 12:34.
                        if (PannoneScoreBcd(packet[1 + PackageOffset], 1) == '-')
                        {
                            SportType.ClockMode = '.';
                            SportType.ClockMinutesTens = '0';
                            SportType.ClockMinutesOnes = '0';
                            SportType.ClockSecondTens = PannoneScoreBcd(packet[PackageOffset], 1);
                            SportType.ClockSecondOnes = PannoneScoreBcd(packet[PackageOffset], 0);
                            SportType.ClockTenthsSecond = PannoneScoreBcd(packet[1 + PackageOffset], 0);
                        }
                        else
                        {
                            SportType.ClockMode = ':';
                            SportType.ClockMinutesTens = PannoneScoreBcd(packet[PackageOffset], 1);
                            SportType.ClockMinutesOnes = PannoneScoreBcd(packet[PackageOffset], 0);
                            SportType.ClockSecondTens = PannoneScoreBcd(packet[1 + PackageOffset], 1);
                            SportType.ClockSecondOnes = PannoneScoreBcd(packet[1 + PackageOffset], 0);
                            SportType.ClockTenthsSecond = '0';
                        }

                        SportType.ShotClockSecondTens = PannoneScoreBcd(packet[2 + PackageOffset], 1);
                        SportType.ShotClockSecondOnes = PannoneScoreBcd(packet[2 + PackageOffset], 0);
                        break;

                    case 'F':
                        // The home score takes its hundreds from the low nibble of byte 51 and its
                        // tens and ones from byte 52; the guest score uses bytes 53 and 54. For
                        // 0xF1 0x05 the home digits read 1, 0, 5.
                        PackageOffset = 36;
                        SportType.HomeScoreHundreds = PannoneScoreBcd(packet[15 + PackageOffset], 0);
                        SportType.HomeScoreTens = PannoneScoreBcd(packet[16 + PackageOffset], 1);
                        SportType.HomeScoreOnes = PannoneScoreBcd(packet[16 + PackageOffset], 0);
                        SportType.GuestScoreHundreds = PannoneScoreBcd(packet[17 + PackageOffset], 0);
                        SportType.GuestScoreTens = PannoneScoreBcd(packet[18 + PackageOffset], 1);
                        SportType.GuestScoreOnes = PannoneScoreBcd(packet[18 + PackageOffset], 0);
                        break;

                    case 'H':
                        PackageOffset = 36;
                        // Period, home fouls and guest fouls all come from byte 60; the section
                        // letter decides which meaning applies.
                        var it = PannoneScoreBcd(packet[24 + PackageOffset], 0);
                        SportType.Period = it != 0x00 ? it : ' ';
                        break;

                    case 'D':
                        PackageOffset = 36;
                        SportType.HomeFoulTens = PannoneScoreBcd(packet[24 + PackageOffset], 1);
                        SportType.HomeFoulOnes = PannoneScoreBcd(packet[24 + PackageOffset], 0);
                        break;

                    case 'E':
                        PackageOffset = 36;
                        SportType.GuestFoulTens = PannoneScoreBcd(packet[24 + PackageOffset], 1);
                        SportType.GuestFoulOnes = PannoneScoreBcd(packet[24 + PackageOffset], 0);
                        break;

                    case 'G':

                        PackageOffset = 36;
                        // Timeouts are set only when the low five bits of byte 37 equal 3. Bit 7
                        // of byte 36 picks the team, and the low nibble of byte 38 is the count,
                        // so the home sample below gives '0'.
                        var itItem2 = packet[1 + PackageOffset];

                        var teamFlag = packet[PackageOffset];

                        // home =   76 03 10 68 A6
                        // guest =  F6 03 10 C8 06

                        if ((itItem2 & 0x1f) == 0x03)
                        {
                            switch (teamFlag & 0x80)
                            {
                                case 0x00: // home team          
                                    SportType.HomeTimeouts = PannoneScoreBcd(packet[2 + PackageOffset], 0);
                                    break;

                                case 0x80:
                                    SportType.GuestTimeouts = PannoneScoreBcd(packet[2 + PackageOffset], 0);
                                    break;

                                default:
                                    break;
                            }
                        }


                        break;
                }
            }

            return SportType;
        }
        #endregion
    }
}
