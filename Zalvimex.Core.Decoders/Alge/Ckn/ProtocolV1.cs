/*
 * Frames a bot's receive buffer into packets that start with 0xD1 and carry their length in the
 * next byte, then decodes each one. FramePackage finds a start marker and sizes the packet. While
 * the whole packet is buffered, it copies it out, verifies its additive checksum, and on success
 * runs the injected decoder, adds team names and publishes the bot on BotDecodedSubject. Each pass
 * then cuts the buffer past the packet, discarding any bytes before the marker as well, and
 * searches again. Incomplete data stays in bot.Buffer for the next call, and any exception is
 * counted in PacketErrors and published on OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Alge.Ckn
{
    public class ProtocolV1 : ProtocolCommonDecoder
    {
        public ProtocolV1(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                #region while Start/End found
                var baseStart = Util.Find(bot.Buffer, 0xd1);
                if (baseStart != -1 && bot.Buffer.Length > baseStart + 3)
                {
                    var nextStart = Util.FindOffset(bot.Buffer, 0xd1, baseStart + 1);
                    // Two 0xD1 bytes in a row count as one marker; the second is taken as the
                    // start so that the byte after it is the length.
                    if (nextStart - baseStart == 1)
                    {
                        baseStart = nextStart;
                    }

                    var pLength = GetPacketSize(bot.Buffer, baseStart);

                    // Loops only while pLength is above 0 and the bytes from baseStart cover it;
                    // otherwise the partial packet waits for more input.
                    while (baseStart >= 0 && bot.Buffer.Length - baseStart >= pLength && pLength > 0)
                    {
                        byte[] packet = new byte[pLength];
                        Array.Copy(bot.Buffer, baseStart, packet, 0, pLength);

                        // A packet that fails the checksum is dropped silently, and the buffer is
                        // still cut below.
                        if (CheckSum(packet, pLength))
                        {
                            bot.ValidPacket = true;

                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms);

                            BotDecodedSubject.OnNext(bot);
                        }

                        // shift buffer to drop the processed portion
                        int size = bot.Buffer.Length - pLength - baseStart;
                        byte[] overflow = new byte[size];
                        Array.Copy(bot.Buffer, baseStart + pLength, overflow, 0, size);
                        Array.Resize(ref bot.Buffer, size);
                        Array.Copy(overflow, 0, bot.Buffer, 0, size);

                        baseStart = Util.Find(bot.Buffer, 0xd1);
                        nextStart = Util.FindOffset(bot.Buffer, 0xd1, baseStart + 1);
                        if (nextStart - baseStart == 1)
                        {
                            baseStart = nextStart;
                        }

                        // The length byte is read only when at least three bytes follow the
                        // marker; otherwise 0 ends the loop.
                        pLength = baseStart != -1 && bot.Buffer.Length > baseStart + 3
                                      ? GetPacketSize(bot.Buffer, baseStart)
                                      : 0;
                    }
                }
                #endregion while Start/End found
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Alge: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error( GetType().Name ?? "", bot.Botnum, ex));
            }

            return bot;
        }

        private int GetPacketSize(byte[] packet, int startIndex)
        {
            // The byte after the marker plus 2. For example, 0x02 gives 4 bytes: marker, length,
            // one data byte and checksum.
            return (int)packet[startIndex + 1] + 2;
        }

        /// <summary>
        /// The low 8 bits of the sum of every byte but the last must equal the last byte. For
        /// example, D1 02 10 E3 passes because 0xD1 + 0x02 + 0x10 = 0xE3.
        /// </summary>
        private bool CheckSum(byte[] packet, int packetSize)
        {
            int sum = 0;

            for (int i = 0; i < packetSize - 1; i++)
            {
                if (i <= packet.Length - 1)
                {
                    sum += (int)packet[i];
                }
            }

            return (byte)sum == packet[packet.Length - 1];
        }
    }
}
