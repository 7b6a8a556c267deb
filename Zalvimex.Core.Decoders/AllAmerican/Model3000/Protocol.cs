/*
 * Splits a byte stream into 20-byte frames that start at 0xfc, decodes each with the injected
 * decoder, adds team names and publishes the result, then removes the frame from the buffer. Any
 * exception ends the pass, counts a packet error and is reported on the error stream.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.AllAmerican.Model3000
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
                    if (bot.Buffer.Length - start1Index >= 20)
                    {
                        var packet = new byte[20];
                        Array.Copy(bot.Buffer, start1Index, packet, 0, 20);
                        bot.ValidPacket = true;
                        bot = Decode(bot, packet);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);

                        // Keeps only the bytes after this frame, so bytes before the marker are
                        // dropped too; a 50-byte buffer with 0xfc at 5 leaves 50 - 20 - 5 = 25
                        // bytes, former indices 25 to 49.
                        var messageLength = bot.Buffer.Length - 20 - start1Index;
                        var temp = new byte[messageLength];
                        Array.Copy(bot.Buffer, start1Index + 20, temp, 0, messageLength);
                        Array.Resize(ref bot.Buffer, messageLength);
                        Array.Copy(temp, 0, bot.Buffer, 0, messageLength);
                        start1Index = Util.Find(bot.Buffer, 0xfc);
                    }
                    else
                    {
                        // An incomplete frame stays in the buffer for a later call, while this
                        // pass counts one packet error.
                        start1Index = -1;
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.AllAmerican.Model3000.Protocol: {e.Message}");
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
