/*
 * Cuts 32-byte frames starting at 0xfc out of a bot's receive buffer and checks each against its
 * two trailing checksum bytes. Good frames pass through the base class Decode and
 * InsertSportTeamNames before the bot is published on BotDecodedSubject. Bad frames only increase
 * PacketErrors.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using IDecoder = Zalvimex.Core.Decoders.Utilities.IDecoder;

namespace Zalvimex.Core.Decoders.AllAmerican.Main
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
                var start = Util.Find(bot.Buffer, 0xfc);
                while (start >= 0)
                {
                    // With fewer than 32 bytes from the marker to the end, the loop ends and
                    // leaves the partial frame for a later call.
                    if (bot.Buffer.Length - start >= 32)
                    {
                        var packet = new byte[32];

                        Array.Copy(bot.Buffer, start, packet, 0, 32);

                        // Checksum.
                        var chkSum = BitConverter.GetBytes(DecoderCommon.CheckSum4(packet, 3, 29));
                        // A computed checksum byte equal to 0xfc is replaced with 105 before
                        // comparing with bytes 30 and 31.
                        if (chkSum[0] == 0xfc)
                            chkSum[0] = 105;
                        if (chkSum[1] == 0xfc)
                            chkSum[1] = 105;
                        if (chkSum[0] == packet[30] && chkSum[1] == packet[31])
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

                        // Shift over bytes in buffer.
                        var tmpSize = bot.Buffer.Length - 32 - start;
                        var newBuffer = new byte[tmpSize];
                        Array.Copy(bot.Buffer, start + 32, newBuffer, 0, tmpSize);
                        Array.Resize(ref bot.Buffer, tmpSize);
                        Array.Copy(newBuffer, 0, bot.Buffer, 0, tmpSize);

                        start = Util.Find(bot.Buffer, 0xfc);
                    }
                    else
                    {
                        start = -1;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception leaves the buffer as it stood at that point; the error is counted
                // and published rather than thrown.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.AllAmerican.Main.Protocol: " + e.Message);

                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
