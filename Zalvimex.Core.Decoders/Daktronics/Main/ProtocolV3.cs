/*
 * Pulls complete packets out of a bot's receive buffer, checks each one, passes the good ones to
 * the inherited Decode and publishes the updated bot. Each pass finds the 0x55 0xAA marker,
 * rebuilds a packet from the bytes after it, and cuts the consumed bytes off the front of
 * bot.Buffer before searching again. An incomplete packet stays in the buffer for a later call.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Daktronics.Main
{
    public class ProtocolV3 : ProtocolCommonDecoder
    {
        public ProtocolV3(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var leftOver = Util.Find(bot.Buffer, 0x55, 0xAA);
                // A Find result of 0 or below ends the loop; the code itself uses -1 to stop.
                while (leftOver > 0)
                {
                    try
                    {
                        // The byte two past the marker index is the payload length; the packet
                        // copied from leftOver + 1 takes length + 5 bytes and gets 0x55 0xAA
                        // appended, giving length + 7 in all.
                        var length = bot.Buffer[leftOver + 2];
                        if (bot.Buffer.Length >= length + 7)
                        {
                            var packet = new byte[length + 7];
                            Array.Copy(bot.Buffer, leftOver + 1, packet, 0, length + 5);
                            packet[length + 5] = 0x55;
                            packet[length + 6] = 0xAA;
                            if (DecoderCommon.CheckSum(packet) == 0)
                            {
                                bot.ValidPacket = true;
                                bot = Decode(bot, packet);
                                bot = InsertSportTeamNames(bot, parms);
                                BotDecodedSubject.OnNext(bot);
                            }
                            else
                            {
                                bot.ValidPacket = false;
                                bot.PacketErrors++;
                            }
                            // Drops everything through the last copied byte, index leftOver +
                            // length + 5. Example: leftOver 3 and length 4 copy bytes 4-12, so the
                            // buffer keeps index 13 onward.
                            var size = bot.Buffer.Length - (leftOver - 1 + (length + 7));
                            var temp2 = new byte[size];
                            Array.Copy(bot.Buffer, leftOver - 1 + (length + 7), temp2, 0, size);
                            bot.Buffer = new byte[size];
                            Array.Copy(temp2, 0, bot.Buffer, 0, size);
                            leftOver = Util.Find(bot.Buffer, 0x55, 0xAA);
                        }
                        else
                        {
                            leftOver = -1;
                        }
                    }
                    catch
                    {
                        leftOver = -1;
                        bot.PacketErrors++;
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.daktronics_protocol_v3: " + e.Message);
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name, bot.Botnum, e));
            }
            return bot;
        }
    }
}
