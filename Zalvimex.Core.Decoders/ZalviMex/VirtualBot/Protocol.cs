/*
 * Frames virtual bot data by line: each packet is the bytes before a 0x0A terminator and must be
 * exactly 150 bytes long. There is no start marker and no team name step, and accepted packets are
 * decoded and published at once.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ZalviMex.VirtualBot
{
    public class Protocol(IDecoder decoder) : ProtocolCommonDecoder(decoder)
    {
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var iPacketend = Util.Find(bot.Buffer, 0x0A);
                while (iPacketend >= 0)
                {
                    // The terminator is not copied: a terminator at index 150 yields a 150-byte
                    // packet.
                    var btmpEnd = new byte[iPacketend];
                    Array.Copy(bot.Buffer, 0, btmpEnd, 0, iPacketend);

                    if (btmpEnd.Length == 150)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, btmpEnd);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        // Every line of the wrong length counts as an error, including an empty
                        // one when the buffer starts with 0x0A.
                        bot.PacketErrors++;
                        bot.ValidPacket = false;
                    }

                    // Bytes after the terminator stay for the next line; with 160 bytes and the
                    // terminator at 150, nine remain.
                    int buffLen = bot.Buffer.Length - iPacketend - 1;
                    byte[] bTmpBfr = new byte[buffLen];
                    Array.Copy(bot.Buffer, iPacketend + 1, bTmpBfr, 0, buffLen);
                    Array.Resize(ref bot.Buffer, buffLen);
                    Array.Copy(bTmpBfr, 0, bot.Buffer, 0, buffLen);
                    iPacketend = Util.Find(bot.Buffer, 0x0A);
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print(@"BOT.VBOT_protocol" + ex);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
            }

            return (bot);
        }
    }
}
