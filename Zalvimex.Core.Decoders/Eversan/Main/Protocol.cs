/*
 * Frames the older Eversan stream. It finds a 0x01 or 0x02 start byte, reads the total packet
 * length from the next byte and checks the checksum stored at byte 2. A valid packet goes to
 * Decode, then gets team names added, and the bot is published on BotDecodedSubject. Consumed
 * bytes are cut from bot.Buffer, and the loop repeats until no start byte or no complete packet
 * remains, so a partial packet waits for more data. Any exception counts a packet error and is
 * published on OnProtocolPacketError.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Eversan.Main
{
    public class Protocol: ProtocolCommonDecoder
    {
        public Protocol(IDecoder decode) : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int j = Util.ORFind(bot.Buffer, 0x01, 0x02);

                while (j >= 0)
                {
                    if (bot.Buffer.Length > (j + 1))
                    {
                        byte eversanPacketSize = bot.Buffer[j + 1];
                        // A length below 3 cannot hold the checksum byte; drop this start byte
                        // and look for the next packet start.
                        if (eversanPacketSize < 3)
                        {
                            bot.PacketErrors++;
                            bot.ValidPacket = false;
                            var rest = new byte[bot.Buffer.Length - j - 1];
                            Array.Copy(bot.Buffer, j + 1, rest, 0, rest.Length);
                            bot.Buffer = rest;
                            j = Util.ORFind(bot.Buffer, 0x01, 0x02);
                            continue;
                        }
                        // The length byte counts the whole packet from the start byte, so a packet
                        // is complete once j + size bytes are buffered.
                        if (bot.Buffer.Length >= (j + eversanPacketSize))
                        {
                            var eversanPacket = new byte[eversanPacketSize];

                            Array.Copy(bot.Buffer, j, eversanPacket, 0, eversanPacketSize);
                            // Packets longer than 15 bytes use the modulo-256 sum and shorter ones
                            // use XOR: a 20-byte packet is summed from offset 6, while a 10-byte
                            // one is XORed from offset 2.
                            byte checksum = eversanPacket.Length > 15
                                ? DecoderCommon.Modulo256Checksum(eversanPacket, 6, eversanPacketSize)
                                : DecoderCommon.XORCheckSum(eversanPacket, 2, eversanPacketSize);

                            if (checksum == eversanPacket[2])
                            {
                                bot.ValidPacket = true;
                                bot = Decode(bot, eversanPacket);
                                bot = InsertSportTeamNames(bot, parms);
                                BotDecodedSubject.OnNext(bot);
                            }
                            else
                            {
                                bot.PacketErrors++;
                                bot.ValidPacket = false;
                            }

                            // Bytes before the start byte are dropped along with the packet: a
                            // 30-byte buffer with j = 2 and size 20 keeps only its last 8 bytes.
                            int remainingSize = bot.Buffer.Length - eversanPacketSize - j;
                            var buffer = new byte[remainingSize];

                            Array.Copy(bot.Buffer, j + eversanPacketSize, buffer, 0, remainingSize);
                            bot.Buffer = new byte[remainingSize];
                            Array.Copy(buffer, 0, bot.Buffer, 0, remainingSize);

                            j = Util.ORFind(bot.Buffer, 0x01, 0x02);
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
                Debug.Print("PacketDecoders.Eversan_protocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name??"", bot.Botnum, ex));
            }

            return bot;
        }
    }
}
