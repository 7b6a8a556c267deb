/*
 * Splits the byte stream in bot.Buffer into frames that end with byte 0x17 and start at the first
 * 0x16 before that end. Each accepted frame's payload is merged into a persistent 1024-byte image
 * in bot.DakPacket. After each merge the whole image is decoded, given team names from parms and
 * published on BotDecodedSubject, so decoders see the accumulated image rather than just the
 * latest frame. Bytes after the last 0x17 stay in the buffer for the next call.
 */
using System;
using System.Linq;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Public
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decoder)
            : base(decoder)
        {
        }
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int start;
                int index2;
                byte[] holdData;
                byte[] dakPacket;

                // One pass per 0x17 in the buffer; each pass ends by removing everything up to and
                // including that byte.
                int data = Util.Find(bot.Buffer, (byte)0x17);
                while (data >= 0)
                {
                    try
                    {
                    start = Util.Find(bot.Buffer, (byte)0x16);
                    // If no 0x16 precedes the end marker, the trim below drops these bytes without
                    // counting an error.
                    if (start >= 0 && start < data)
                    {
                        // Both markers are kept, so start 5 and end 40 give a 36-byte frame.
                        int dataSize = data - start + 1;
                        dakPacket = new byte[dataSize];
                        Array.Copy(bot.Buffer, start, dakPacket, 0, dataSize);
                        if (dakPacket[9] == 1)
                        {
                            bot.ValidPacket = true;
                            // index2 is the target offset in the image, parsed from the frame text
                            // at 17 to 19. The payload is the bytes strictly between the first
                            // 0x02 and the first 0x04, so 0x02 at 20 and 0x04 at 30 give index5 =
                            // 9 bytes from 21 to 29.
                            index2 = Util.StringToInt(Util.Concat(dakPacket, 17, 19));
                            int index4 = Util.Find(dakPacket, (byte)0x02);
                            int index5 = Util.Find(dakPacket, (byte)0x04) - index4 - 1;
                            // The image is created once per bot and filled with 0x20, so offsets
                            // not yet written read as spaces.
                            if (bot.DakPacket.Length == 0)
                            {
                                bot.DakPacket = new byte[1024];
                                for (int i = 0; i < bot.DakPacket.Length; i++)
                                {
                                    bot.DakPacket[i] = (byte)0x20;
                                }
                            }
                            // Rejects a missing marker or a payload that would run past the image;
                            // with index5 = 9, index2 may be at most 1015.
                            if (index4 >= 0 && index5 >= 0 && index2 >= 0 && index2 <= bot.DakPacket.Length - index5)
                            {
                                Array.Copy(dakPacket, index4 + 1, bot.DakPacket, index2, index5);
                                bot = this.Decode(bot, bot.DakPacket);

                                bot = InsertSportTeamNames(bot, parms);

                                BotDecodedSubject.OnNext(bot);
                            }
                            else
                            {
                                bot.ValidPacket = false;
                                bot.PacketErrors++;
                            }
                        }
                        else
                        {
                            bot.ValidPacket = false;
                            bot.PacketErrors++;
                        }
                    }

                    }
                    finally
                    {
                    // This runs even when the frame throws, so its bytes leave the buffer before
                    // the exception reaches the outer catch, which then ends this call.
                    int srcSize = bot.Buffer.Length - data - 1;
                    holdData = new byte[srcSize];

                    Array.Copy(bot.Buffer, data + 1, holdData, 0, srcSize);

                    bot.Buffer = new byte[srcSize];
                    Array.Copy(holdData, 0, bot.Buffer, 0, srcSize);

                    data = Util.Find(bot.Buffer, (byte)0x17);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception counts one packet error and is reported with the bot number. The
                // bot is returned with whatever was merged before the failure.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.daktronics_public: " + e.Message);
                this.OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, e));
            }

            return bot;
        }
    }
}
