/*
 * Splits the accumulated byte buffer of a Bot into frames that end in 0x04. Each frame that also
 * starts with 0x01 is passed to the injected decoder. Team names are then added and the updated
 * Bot is published on BotDecodedSubject. Frames that do not start with 0x01 only increase
 * PacketErrors.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.AllSportCG
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decode) : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // The loop runs while Find returns a non-negative index. For example, with 01 A 04
                // 01 B the index is 2 and frame 01 A 04 is decoded. The buffer becomes 01 B, which
                // has no terminator and waits in bot.Buffer for the next call.
                var index = Util.Find(bot.Buffer, 0x04);

                while (index >= 0)
                {
                    var tempBuffer = new byte[index + 1];
                    Array.Copy(bot.Buffer, 0, tempBuffer, 0, index + 1);
                    if (tempBuffer[0] == 0x01 && tempBuffer[index] == 0x04)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, tempBuffer);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        // Invalid packet , count as a packet error
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }

                    // Remove sample from buffer
                    var newLength = bot.Buffer.Length - (index + 1);
                    var tempBuff = new byte[newLength];

                    Array.Copy(bot.Buffer, index + 1, tempBuff, 0, newLength);
                    bot.Buffer = new byte[newLength];
                    Array.Copy(tempBuff, 0, bot.Buffer, 0, newLength);
                    index = Util.Find(bot.Buffer, 0x04);
                }
            }
            catch (Exception e)
            {
                // The first exception ends the loop, so that frame and everything after it stay in
                // bot.Buffer. The error is counted, printed and published with the bot number.
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.DakAllSportCG_protocol: {e.Message}");
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
