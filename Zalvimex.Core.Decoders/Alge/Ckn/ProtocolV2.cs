/*
 * Frames packets that begin with a 0xD1 marker, taking each one only after the next marker has
 * arrived. FindStartOfPacket skips a 0xD1 followed by 0xD1 or 0x2E. The size comes from the byte
 * two past the marker, and the checksum covers the even-indexed bytes. For each packet between two
 * markers, FramePackage checks the checksum, and on success decodes, adds team names and publishes
 * the bot. It then drops everything up to the next marker with ReSizeBuffer. The last packet in
 * the buffer stays there until a later marker arrives, and exceptions are counted and published as
 * in ProtocolV1.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Alge.Ckn
{
    public class ProtocolV2 : ProtocolCommonDecoder
    {
        public ProtocolV2(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var startChar = FindStartOfPacket(bot);
                var nextChar = startChar == -1 ? -1 : FindStartOfPacket(bot, startChar + 1);

                // A nextChar of -1 ends the loop, so a packet is never framed before the following
                // marker is seen.
                while (startChar >= 0 && startChar < nextChar)
                {
                    var pLength = GetPacketSize(bot.Buffer, startChar);
                    // entire packet incomplete, wait for more
                    if (pLength > bot.Buffer.Length)
                    {
                        // Breaks out when the declared size exceeds the buffer's whole length,
                        // keeping the buffer for more bytes.
                        break;
                    }

                    byte[] packet = new byte[pLength];
                    Array.Copy(bot.Buffer, startChar, packet, 0, pLength);

                    if (CheckSum(packet, pLength))
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, packet);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }

                    // shift buffer to drop the processed portion
                    bot = ReSizeBuffer(bot, nextChar - startChar, startChar);

                    startChar = FindStartOfPacket(bot);
                    nextChar = startChar == -1 ? -1 : FindStartOfPacket(bot, startChar + 1);
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Alge Ckn: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error( GetType().Name ?? "", bot.Botnum, ex));
            }

            return bot;
        }

        /// <summary>
        /// Removes the first startIndex + packetSize bytes. FramePackage passes the distance
        /// between markers, so the buffer then begins at the next marker whatever pLength said.
        /// </summary>
        private Bot ReSizeBuffer(Bot bot, int packetSize, int startIndex)
        {
            var size = bot.Buffer.Length - packetSize - startIndex;
            var overflow = new byte[size];
            Array.Copy(bot.Buffer, startIndex + packetSize, overflow, 0, size);
            Array.Resize(ref bot.Buffer, size);
            Array.Copy(overflow, 0, bot.Buffer, 0, size);
            return bot;
        }

        /// <summary>
        /// Returns -1 when 0xD1 is the last buffered byte, because its follower cannot be checked
        /// yet. A 0xD1 followed by 0xD1 or 0x2E is skipped along with that byte, and the search
        /// resumes two bytes on.
        /// </summary>
        private int FindStartOfPacket(Bot bot, int index = 0)
        {
            var charFound = Util.FindOffset(bot.Buffer, 0xD1, index);
            if (charFound >= 0 && bot.Buffer.Length > charFound + 1)
            {
                if (bot.Buffer[charFound + 1] == 0xD1 || bot.Buffer[charFound + 1] == 0x2E)
                {
                    charFound = FindStartOfPacket(bot, charFound + 2);
                }
            }
            else if (charFound >= 0 && bot.Buffer.Length <= charFound + 1)
            {
                return -1;
            }

            return charFound;
        }

        private int GetPacketSize(byte[] packet, int startIndex)
        {
            // The byte at start + 2, doubled, plus 2. For example, 3 gives 8 bytes.
            return (int)packet[startIndex + 2] * 2 + 2;
        }

        /// <summary>
        /// Sums the bytes at indices 0, 2, 4 and so on that fall inside the packet, and compares
        /// the low 8 bits with the last byte. For an 8-byte packet, indices 0, 2, 4 and 6 are
        /// checked against index 7.
        /// </summary>
        private bool CheckSum(byte[] packet, int packetSize)
        {
            int sum = 0;

            for (int i = 0; i < packetSize - 1; i++)
            {
                int index = i * 2;
                if (index <= packet.Length - 1)
                {
                    sum += (int)packet[index];
                }
            }

            return (byte)sum == packet[packet.Length - 1];
        }
    }
}
