/*
 * Splits the bot's byte buffer into frames bounded by 0xFF bytes, decodes each 19-byte frame, adds
 * team names and publishes the bot on BotDecodedSubject. Consumed bytes are trimmed from the
 * buffer, so a trailing partial frame waits for the next call.
 */
namespace Zalvimex.Core.Decoders.Nisasport.Main
{
    using System;
    using System.Reactive.Subjects;
    using Configuration;
    using Decoders.Utilities;

    internal class NisaSportProtocol : ProtocolCommonDecoder
    {    
        public NisaSportProtocol(IDecoder decode) : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int start = Util.Find(bot.Buffer, 0xFF);
                int end = Util.FindOffset(bot.Buffer, 0xFF, start + 1);
                while (start >= 0 && end > start)
                {
                    // The copy starts after the opening 0xFF and takes end - start bytes, so the
                    // closing 0xFF is the packet's last byte. For example, markers at 0 and 19
                    // give bytes 1 to 19.
                    int length = end - start;

                    if (bot.Buffer.Length >= length)
                    {
                        var packet = new byte[length];
                        Array.Copy(bot.Buffer, start + 1, packet, 0, length);
                        if (packet.Length == 19)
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

                        // Everything before end is dropped, so the closing 0xFF stays first in the
                        // buffer and opens the next frame.
                        var temptbuffer = bot.Buffer.Length - length - start;
                        var tempbuffer = new byte[temptbuffer];
                        Array.Copy(bot.Buffer, (start + length), tempbuffer, 0, temptbuffer);
                        Array.Resize(ref bot.Buffer, temptbuffer);
                        Array.Copy(tempbuffer, 0, bot.Buffer, 0, temptbuffer);
                        start = Util.Find(bot.Buffer, 0xFF);
                        end = Util.FindOffset(bot.Buffer, 0xFF, start + 1);
                    }
                }
            }
            catch (Exception e)
            {
                // On any exception the error is counted and published, and the bot is returned
                // with whatever buffer remains.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.NisaSportProtocol: " + e.Message );
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }

    }
}
