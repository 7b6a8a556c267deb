/*
 * Cuts Colorado Timing frames out of bot.Buffer. A frame ends at the first 0x04 and starts at the
 * first 0x02. Only frames whose bytes 1 and 2 are 0x43 and 0x54 are decoded, with team names added
 * and the bot published; other frames count as packet errors. The whole frame, start and end bytes
 * included, is passed to Decode. Everything through each end byte is removed, so a partial frame
 * stays for the next call, and any exception ends the loop with one error counted and reported.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ColoradoTiming.Main
{
    public class ColoradoTimingProtocol : ProtocolCommonDecoder
    {
        public ColoradoTimingProtocol(IDecoder decoder) : base(decoder) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var buffer = Util.Find(bot.Buffer, 0x04);
                while (buffer >= 0)
                {
                    var offset = Util.Find(bot.Buffer, 0x02);
                    // A start byte found only after the end byte drops that segment without
                    // counting an error.
                    if (offset >= 0 && offset < buffer)
                    {
                        var packetlen = buffer - offset + 1;
                        byte[] packet = new byte[packetlen];
                        // The header check reads packet[1] and packet[2], so a frame shorter than
                        // three bytes throws there and ends the loop through the catch.
                        Array.Copy(bot.Buffer, offset, packet, 0, packetlen);
                        // Now we know where packet is
                        // put it into the next layer
                        if (packet[1] == 0x43 && packet[2] == 0x54)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);  // Bat pub                        
                        }
                        else
                        {
                            bot.ValidPacket = false;
                            bot.PacketErrors++;
                        }
                    }

                    // now remove this packet from the buffer //
                    var newlen = bot.Buffer.Length - buffer - 1;
                    // Example: a 30-byte buffer whose end byte is at index 11 keeps the 18 bytes
                    // from index 12.
                    byte[] temp = new byte[newlen];
                    Array.Copy(bot.Buffer, buffer + 1, temp, 0, newlen);
                    bot.Buffer = new byte[newlen];
                    Array.Copy(temp, 0, bot.Buffer, 0, newlen);
                    buffer = Util.Find(bot.Buffer, 0x04);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.colorado_timing_protocol" + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
