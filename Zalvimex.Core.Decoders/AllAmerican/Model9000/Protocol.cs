/*
 * Splits a byte stream into 34-byte Model9000 frames starting at 0xfc, decodes each, adds team
 * names and publishes it, then drops the consumed bytes; exceptions are counted and reported on
 * the error stream.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AllAmerican.Model9000
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var start1Index = Util.Find(bot.Buffer, 0xfc);
                while (start1Index >= 0)
                {
                    if (bot.Buffer.Length - start1Index >= 34)
                    {
                        var packet = new byte[34];
                        Array.Copy(bot.Buffer, start1Index, packet, 0, 34);
                        bot.ValidPacket = true;
                        // Frames whose second byte is 0xdd are consumed and still marked valid,
                        // but not decoded or published.
                        if (packet[1] != 0xdd)
                        {
                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }

                        // Everything up to the end of this frame is discarded: a 40-byte buffer
                        // with 0xfc at 2 leaves 40 - 34 - 2 = 4 bytes.
                        var messageLength = bot.Buffer.Length - 34 - start1Index;
                        var temp = new byte[messageLength];
                        Array.Copy(bot.Buffer, start1Index + 34, temp, 0, messageLength);
                        Array.Resize(ref bot.Buffer, messageLength);
                        Array.Copy(temp, 0, bot.Buffer, 0, messageLength);
                        start1Index = Util.Find(bot.Buffer, 0xfc);
                    }
                    else
                    {
                        // With fewer than 34 bytes after the marker the loop stops, keeps the
                        // partial frame for the next call and counts an error.
                        start1Index = -1;
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.AllAmerican.Model9000.Protocol: {e.Message}");
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
