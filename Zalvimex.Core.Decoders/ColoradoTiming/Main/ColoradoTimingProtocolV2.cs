/*
 * Frames Colorado Timing V2 data in bot.Buffer between the first 0x01 and the first 0x04, with no
 * header check. Each such frame goes whole, both framing bytes included, to Decode, then gets team
 * names and is published. The only failure counted per frame is an end byte with no 0x01 before
 * it. The buffer is cut after each end byte, so a partial frame waits for the next call, and an
 * exception ends the loop with one error counted and reported.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ColoradoTiming.Main
{
    public class ColoradoTimingProtocolV2 : ProtocolCommonDecoder
    {
        public ColoradoTimingProtocolV2(IDecoder decoder) : base(decoder) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var buffer = Util.Find(bot.Buffer, 0x04);
                while (buffer >= 0)
                {
                    var offset = Util.Find(bot.Buffer, 0x01);
                    if (offset >= 0 && offset < buffer)
                    {
                        // ValidPacket is set before decoding, so it stays true even when Decode
                        // throws.
                        bot.ValidPacket = true;
                        var packetlen = buffer - offset + 1;
                        var packet = new byte[packetlen];
                        Array.Copy(bot.Buffer, offset, packet, 0, packetlen);
                        // Now we know where packet is
                        // put it into the next layer
                        bot = Decode(bot, packet);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);  // Bat pub                        
                    }
                    else
                    {
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }

                    // now remove this packet from the buffer //
                    var newlen = bot.Buffer.Length - buffer - 1;
                    // Everything through the end byte is removed, whether or not a frame was found
                    // before it.
                    var temp = new byte[newlen];
                    Array.Copy(bot.Buffer, buffer + 1, temp, 0, newlen);
                    bot.Buffer = new byte[newlen];
                    Array.Copy(temp, 0, bot.Buffer, 0, newlen);
                    buffer = Util.Find(bot.Buffer, 0x04);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.colorado_timing_protocol_V2: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
