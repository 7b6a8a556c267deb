/*
 * Frames the newer Eversan stream, where the low byte of the vendor code names the packet type to
 * accept, forced to 0x81 for EversanV2_Football. Types from 0x80 up are located with Util.FindGT
 * against 0x80, and lower types by an exact match. Each candidate's length byte sets how much of
 * the buffer it takes. A packet is decoded, given team names and published only when its first
 * byte equals the expected type and the XOR checksum from offset 4 matches a checksum byte. A
 * trailing partial packet is kept for the next call.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.DecoderCommon;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class ProtocolV2 : ProtocolCommonDecoder
    {
        public ProtocolV2(IDecoder decode)
            : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            int j = -1;
            try
            {
                byte packetType = (byte)bot.VendorCode;

                if (bot.VendorSport == Entities.VendorSport.EversanV2_Football)
                {
                    packetType = 0x81;
                }

                if (packetType >= 0x80)
                {
                    j = Util.FindGT(bot.Buffer, 0x80);
                }
                else
                {
                    j = Util.Find(bot.Buffer, packetType);
                }

                // Each pass either consumes at least one byte or sets j to -1, so the loop stops
                // when no start byte is found or the buffer holds less than a full packet.
                while (j >= 0)
                {
                    if (bot.Buffer.Length > (j + 1))
                    {
                        int chksum2 = 0, chksum = 0, packetSize = 0;
                        int chksumType = 0; 

                        packetSize = bot.Buffer[j + 1];
                        // The checksum byte sits at index 3 (or 2) for 0x81, at 2 (or 3) for 0x87,
                        // at 2 for 0x83 and at 3 otherwise; a zero chksum2 means there is no
                        // second position.
                        switch (packetType)
                        {
                            case 0x81:
                                chksumType = 4;
                                chksum = 3;
                                chksum2 = 2;
                                break;
                            case 0x87:
                                chksumType = 4;
                                chksum = 2;
                                chksum2 = 3;
                                break;
                            case 0x83:
                                chksumType = 4;
                                chksum = 2;
                                break;
                            default:
                                chksumType = 4;
                                chksum = 3;
                                break;
                        }

                        // A size too small to hold the checksum byte drops only the start byte.
                        bool tooShort = packetSize <= Math.Max(chksum, chksum2);
                        // For 0x81, a size of 3 is too short because max(3, 2) = 3, while a size
                        // of 4 leaves index 3 inside the packet; the single byte still counts as
                        // an error if it is the expected type.
                        if (tooShort)
                        {
                            packetSize = 1;
                        }

                        if (bot.Buffer.Length >= (j + packetSize))
                        {
                            var packet = new byte[packetSize];

                            Array.Copy(bot.Buffer, j, packet, 0, packetSize);
                            // With the 0x80 search, a start byte of a different high type is
                            // skipped whole using its own length byte, without counting an error.
                            if (packet[0] == packetType)
                            {
                                byte checksumCalc = XORCheckSum(packet, chksumType, packet.Length);

                                if (!tooShort && (checksumCalc == packet[chksum] || (chksum2 > 0 && checksumCalc == packet[chksum2])))
                                {
                                    bot.ValidPacket = true;
                                    bot = Decode(bot, packet);
                                    bot = InsertSportTeamNames(bot, parms);
                                    BotDecodedSubject.OnNext(bot);
                                }
                                else
                                {
                                    bot.PacketErrors++;
                                    bot.ValidPacket = false;
                                }
                            }

                            int remainingSize = bot.Buffer.Length - packetSize - j;
                            var buffer = new byte[remainingSize];

                            Array.Copy(bot.Buffer, j + packetSize, buffer, 0, remainingSize);
                            // Everything up to the end of the packet is discarded, including any
                            // bytes before j.
                            Array.Resize(ref bot.Buffer, remainingSize);
                            Array.Copy(buffer, 0, bot.Buffer, 0, remainingSize);

                            if (packetType >= 0x80)
                            {
                                j = Util.FindGT(bot.Buffer, 0x80);
                            }
                            else
                            {
                                j = Util.Find(bot.Buffer, packetType);
                            }
                        }
                        else
                        {
                            j = -1;
                        }
                    }
                    else
                    {
                        j = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Eversan_V2_protocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name??"", bot.Botnum, ex));
            }

            return bot;
        }
    }
}
