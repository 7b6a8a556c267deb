/*
 * Frames MajorDisplay packets between '!' bytes in a bot's receive buffer. Each packet runs from
 * one '!' up to, but not including, the next, which starts the following packet. Packets of at
 * least 51 bytes are decoded and published; shorter ones are only marked invalid, with no error
 * counted. Exceptions add a packet error and go to OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.MajorDisplay.Main
{
    public class MajorDisplayProtocol : ProtocolCommonDecoder
    {
        public MajorDisplayProtocol(IDecoder decoder) : base(decoder) { }
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var initialPos = Util.Find(bot.Buffer, 0x21); //  !
                int size;
                var finalPos = Util.FindOffset(bot.Buffer, 0x21, initialPos + 1);// !
                // The last '!' in the buffer waits for another one, so the final packet is held
                // until more data arrives.
                while (initialPos >= 0 && finalPos > initialPos)
                {
                    size = finalPos - initialPos;
                    if (bot.Buffer.Length >= size)
                    {
                        var packet = new byte[size];
                        Array.Copy(bot.Buffer, initialPos, packet, 0, size);

                        if (packet.Length >= 51)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                        {
                            bot.ValidPacket = false;
                        }
                        // Bytes before initialPos are dropped too. Example: '!' at 2 and 62 in a
                        // 70-byte buffer gives a 60-byte packet and keeps the 8 bytes from 62.
                        var aux = bot.Buffer.Length - size - initialPos;
                        var buf = new byte[aux];
                        Array.Copy(bot.Buffer, initialPos + size, buf, 0, aux);
                        Array.Resize(ref bot.Buffer, aux);
                        Array.Copy(buf, 0, bot.Buffer, 0, aux);
                        initialPos = Util.Find(bot.Buffer, 0x21); // !
                        finalPos = Util.FindOffset(bot.Buffer, 0x21, initialPos + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.MajorDisplayProtocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }
            return bot;
        }
    }
}
