/*
 * Cuts ElakEmk packets out of a bot's receive buffer and passes each one to Decode. A packet runs
 * from a start byte 211 to a terminator byte 13, and both are kept. A packet is decoded only when
 * bytes 1 and 2 match the expected pair; team names are then added and the bot is published on
 * BotDecodedSubject, while other packets count as errors.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.Util;

namespace Zalvimex.Core.Decoders.ElakEmk.Main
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
                var packetIndex = Find(bot.Buffer, (byte) 13);

                while (packetIndex >= 0)
                {
                    var newLineIndex = Find(bot.Buffer, (byte) 211);

                    byte[] packet;
                    // If the start byte that Find reports is not before the terminator, the bytes
                    // up to the terminator are discarded without counting an error.
                    if (newLineIndex >= 0 && newLineIndex < packetIndex)
                    {
                        // Example: a start at 2 and a terminator at 20 give a 19-byte packet
                        // covering indexes 2 through 20.
                        var packetLength = packetIndex - newLineIndex + 1;

                        packet = new byte[packetLength];
                        Array.Copy(bot.Buffer, newLineIndex, packet, 0, packetLength);

                        if (packet[1] == 52 &&
                            packet[2] == 49)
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
                    }

                    // Everything through the terminator is cut away, leaving any partial packet
                    // after it for the next call.
                    var newBufferLength = bot.Buffer.Length - packetIndex - 1;

                    packet = new byte[newBufferLength];
                    Array.Copy(bot.Buffer, packetIndex + 1, packet, 0, newBufferLength);
                    bot.Buffer = new byte[newBufferLength];
                    Array.Copy(packet, 0, bot.Buffer, 0, newBufferLength);
                    packetIndex = Find(bot.Buffer, (byte) 13);
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.ELakEmkProtocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }

            return bot;
        }
    }
}
