/*
 * Splits a bot's receive buffer into MacFinish lines that end in a carriage return and decodes
 * each valid one. FramePackage copies the bytes before each 0x0D as a packet and decodes and
 * publishes it. It then drops the line and its 0x0D and keeps later bytes for the next call.
 * Exceptions add a packet error and go to OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.MacFinish.Main
{
    public class MacFinishProtocol : ProtocolCommonDecoder
    {
        public MacFinishProtocol(IDecoder decoder) : base(decoder) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var cr = Util.Find(bot.Buffer, 0x0D);

                while (cr >= 0)
                {
                    // The carriage return is left out: with 0x0D at 7, the packet is bytes 0 to 6.
                    var packet = new byte[cr];

                    Array.Copy(bot.Buffer, 0, packet, 0, cr);

                    // A line shorter than seven bytes or one not starting with 'D' counts as a packet
                    // error, but the framing still moves past it.
                    if (packet.Length >= 7 && packet[0] == 68)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, packet);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.PacketErrors++;
                        bot.ValidPacket = false;
                    }
                    // aux counts the bytes after the carriage return. An empty line, with 0x0D at
                    // 0, gives a zero-byte packet that is counted as an error and dropped.
                    var aux = bot.Buffer.Length - cr - 1;
                    var buf = new byte[aux];
                    Array.Copy(bot.Buffer, cr + 1, buf, 0, aux);
                    Array.Resize(ref bot.Buffer, aux);
                    Array.Copy(buf, 0, bot.Buffer, 0, aux);
                    cr = Util.Find(bot.Buffer, 0x0D);
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.macfinish_protocol" + ex);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }
            return bot;
        }
    }
}
