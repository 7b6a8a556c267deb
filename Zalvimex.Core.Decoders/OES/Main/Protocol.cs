/*
 * Frames OES serial data. Each 0x0D end byte closes a candidate packet that starts at the first
 * 0x02 in the buffer. The byte just before 0x0D must equal a checksum folded to 7 bits and raised
 * into 0x20-0x7F. A matching packet is decoded, given team names, published and resets the failure
 * counter. A mismatch only advances that counter, which marks an error when it reaches ten. Each
 * loop pass discards the buffer through the end byte whether or not a packet was formed, and
 * exceptions are counted, printed and published.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.OES.Main
{
    public class Protocol : ProtocolCommonDecoder
    {
        /// <summary>
        /// Counts checksum failures since the last good packet. It belongs to the protocol
        /// instance, so it carries across FramePackage calls.
        /// </summary>
        private int _consecutiveInvalidChecksum;
        private const int MaxConsecutiveInvalidChecksums = 10;

        public Protocol(IDecoder decode)
            : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int positionPacketEnd = Util.Find(bot.Buffer, 0x0D);
                while (positionPacketEnd >= 0)
                {
                    // find head of packet
                    int positionPacketHeader = Util.Find(bot.Buffer, 0x02);
                    // The header search starts at the front of the buffer. If no 0x02 comes before
                    // the end byte, the segment is dropped without counting a failure.
                    if (positionPacketHeader >= 0 && positionPacketHeader < positionPacketEnd)
                    {
                        // we have a head and a tail of packet -- form the packet
                        int lenPacket = positionPacketEnd - positionPacketHeader + 1;
                        var packet = new byte[lenPacket];
                        Array.Copy(bot.Buffer, positionPacketHeader, packet, 0, lenPacket);
                        byte check = packet[lenPacket - 2];
                        byte suspectCheck = (byte)(DecoderCommon.CheckSum3(packet, 0, lenPacket - 2) & 0x7F);
                        // For example, a folded value of 0x05 becomes 0x25, so the expected check
                        // byte always lies between 0x20 and 0x7F.
                        if (suspectCheck < 0x20)
                        {
                            suspectCheck += 0x20;
                        }
                        if (check == suspectCheck)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms); 
                            BotDecodedSubject.OnNext(bot);
                            _consecutiveInvalidChecksum = 0;
                        }
                        else
                        {
                            _consecutiveInvalidChecksum++;
                            // The error is recorded only on exactly the tenth failure in a row.
                            // Failures after that add nothing until a valid packet resets the
                            // counter, and ValidPacket keeps its last value until then.
                            if (_consecutiveInvalidChecksum == MaxConsecutiveInvalidChecksums)
                            {
                                bot.PacketErrors++;
                                bot.ValidPacket = false;
                            }
                        }
                    }
                    // Keeps the bytes after the end byte as the new buffer. An empty array results
                    // when 0x0D is the last byte.
                    int lenbuf = bot.Buffer.Length - positionPacketEnd - 1;
                    var newbuf = new byte[lenbuf];
                    Array.Copy(bot.Buffer, positionPacketEnd + 1, newbuf, 0, lenbuf);
                    bot.Buffer = new byte[lenbuf];
                    Array.Copy(newbuf, 0, bot.Buffer, 0, lenbuf);
                    positionPacketEnd = Util.Find(bot.Buffer, 0x0D);
                }
            }
            catch (Exception error)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.OES_protocol: " + error.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, error));
            }
            return bot;
        }

    }


}
