/*
 * Scans a bot's receive buffer for 0x55 0xAA headers and checks the code byte, length and checksum
 * of each candidate packet. Each valid packet goes to a subclass callback, and the consumed bytes
 * are then cut from the buffer. Subclasses pass their code byte to the constructor and call
 * FramePackage with their own callback, which returns the bot to carry on with. Bytes are read
 * relative to the offset Util.Find returns, and the packet starts one byte before it.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.PIC55AA.Main
{
    public abstract class PIC55AAProtocol : ProtocolCommonDecoder
    {
        /// <summary>
        /// The value the byte at offset + 1 must hold; a mismatch discards the whole buffer.
        /// </summary>
        private readonly byte _code;

        protected PIC55AAProtocol(IDecoder decoder, byte code) : base(decoder)
        {
            _code = code;
        }

        protected Bot FramePackage(Bot bot, Parms parms, Func<Bot, Parms, byte[], int, Bot> func)
        {
            int offset;

            // Find 55, AA
            try
            {
                offset = Util.Find(bot.Buffer, 0x55, 0xAA);
                while (offset >= 0)
                {
                    try
                    {
                        if (bot.Buffer.Length > offset + 6)
                        {
                            // A wrong code, or a byte other than 0x01 at offset + 6, drops
                            // everything buffered and ends the scan instead of searching onward.
                            if (bot.Buffer[offset + 6] != 0x01 || bot.Buffer[offset + 1] != _code)
                            {
                                offset = -1;
                                bot.Buffer = new byte[0];
                                bot.ValidPacket = false;
                                continue;
                            }

                            var L = bot.Buffer[offset + 2];
                            // If there are too few bytes, the scan stops and keeps the buffer so a
                            // later call can retry with more data.
                            if (bot.Buffer.Length < L + 9)
                            {
                                offset = -1;
                                continue;
                            }

                            var packet = new byte[L + 9];
                            Array.Copy(bot.Buffer, offset - 1, packet, 0, L + 9);

                            // A checksum result of zero marks the packet as good; only then does
                            // the callback run.
                            if (DecoderCommon.CheckSum(packet) == 0)
                            {
                                bot.ValidPacket = true;
                                bot = func(bot, parms, packet, L);
                            }
                            else
                            {
                                bot.PacketErrors++;
                                bot.ValidPacket = false;
                            }

                            // Everything through the end of the packet is dropped, valid or not.
                            // With 30 bytes, offset 5 and L 10, the packet spans indices 4 to 22,
                            // so left is 7 and bytes 23 to 29 remain.
                            var left = bot.Buffer.Length - ((offset - 1) + L + 9);
                            var temp = new byte[left];
                            Array.Copy(bot.Buffer, offset - 1 + L + 9, temp, 0, left);
                            bot.Buffer = new byte[left];
                            Array.Copy(temp, 0, bot.Buffer, 0, left);

                            offset = Util.Find(bot.Buffer, 0x55, 0xAA);
                        }
                        else
                        {
                            offset = -1;
                        }
                    }
                    catch (Exception)
                    {
                        // Any exception while handling one candidate ends the scan and counts an
                        // error, leaving the buffer as it was.
                        offset = -1;
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PIC55AA: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
