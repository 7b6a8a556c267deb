/*
 * Cuts fixed 13-byte frames out of the bot's byte buffer for the MS250 board. Each frame goes
 * through the base class to the decoder given to the constructor, then gets team names, and the
 * bot is published on BotDecodedSubject. Any exception stops framing for this call, counts one
 * packet error and is reported through OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum.MS250
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decode) : base(decode) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // A frame starts one byte before the position Find reports for the 0x00, 0x0F
                // pair. The loop goes on only while 13 bytes from that start are in the buffer, so
                // a shorter tail waits for the next call.
                for (int i = Util.Find(bot.Buffer, 0x00, 0x0F) - 1; bot.Buffer.Length >= i + 13; i = Util.Find(bot.Buffer, 0x00, 0x0F) - 1)
                {
                    if (i < 0)
                    {
                        // No marker yet: only the last two bytes can still begin one, so the rest
                        // is dropped.
                        bot.Buffer = Util.RemoveFromStart(bot.Buffer, bot.Buffer.Length - 2);
                        continue;
                    }

                    var temp = new byte[13];
                    Array.Copy(bot.Buffer, i, temp, 0, 13);

                    bot.ValidPacket = true;
                    bot = Decode(bot, temp);
                    bot = InsertSportTeamNames(bot, parms);

                    BotDecodedSubject.OnNext(bot);
                    bot.Buffer = Util.RemoveFromStart(bot.Buffer, 13);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Spectrum_protocol: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
