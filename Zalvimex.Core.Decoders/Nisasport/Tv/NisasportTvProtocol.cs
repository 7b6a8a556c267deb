/*
 * Frames Nisasport TV data by searching bot.Buffer for the 0x04 end byte. It accepts the 37 bytes
 * ending at that byte only when they start with 0x01 0x13 0x54. A valid frame is decoded, given
 * team names and published on BotDecodedSubject; any other segment only marks the bot invalid and
 * counts an error. Every pass drops the buffer up to and including the end byte, so bytes after
 * the last 0x04 stay buffered for the next call. An exception is counted, printed and published on
 * OnProtocolPacketError, and the buffer trimmed so far is kept.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Nisasport.Tv
{
    public class NisasportTvProtocol : ProtocolCommonDecoder
    {
        public NisasportTvProtocol(IDecoder decoder)
            : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int positionPacketEnd = Util.Find(bot.Buffer, 0x04);
                // An 0x04 at index 0 is consumed like any other end byte, so it does not remain at
                // the front of the buffer.
                while (positionPacketEnd >= 0)
                {
                    // The >= 36 guard keeps the start index non-negative. For example, an end byte
                    // at index 40 checks bytes 4, 5 and 6 and copies bytes 4-40.
                    if (positionPacketEnd >= 36 && bot.Buffer[positionPacketEnd - 36] == 0x01 && bot.Buffer[positionPacketEnd - 35] == 0x13 && bot.Buffer[positionPacketEnd - 34] == 0x54)
                    {
                        bot.ValidPacket = true;
                        var packettoprocess = new byte[37];
                        Array.Copy(bot.Buffer, positionPacketEnd - 36, packettoprocess, 0, 37);
                        // The bot returned by Decode and then by InsertSportTeamNames is the one
                        // published and returned to the caller.
                        bot = Decode(bot, packettoprocess);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }
                    // creat remainder
                    int lenbuffer = bot.Buffer.Length - positionPacketEnd - 1;
                    var newbuffer = new byte[lenbuffer];
                    Array.Copy(bot.Buffer, positionPacketEnd + 1, newbuffer, 0, lenbuffer);
                    bot.Buffer = new byte[lenbuffer];
                    Array.Copy(newbuffer, 0, bot.Buffer, 0, lenbuffer);
                    positionPacketEnd = Util.Find(bot.Buffer, 0x04);
                }
            }
            catch (Exception error)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Nisasport_protocol: " + error.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, error));
            }
            return bot;
        }
    }
}
