/*
 * Frames ViewAll packets delimited by STX (0x02) and ETX (0x03), checks each complete one and
 * decodes it.
 */
using System;
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System.Linq;
using System.Reactive.Subjects;

namespace Zalvimex.Core.Decoders.ViewAll.Main
{
    public class ViewAllProtocol : ProtocolCommonDecoder
    {
        public ViewAllProtocol(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // Works one terminator at a time: each pass handles the text up to the first ETX
                // and then drops it. It stops when no ETX remains, leaving any partial frame for a
                // later call.
                var etx = Util.Find(bot.Buffer, 0x3); //end-of-text

                while (etx >= 0)
                {
                    var stx = Util.Find(bot.Buffer, 0x2); //start-of-text

                    // If no STX comes before the ETX, the bytes up to the ETX are dropped without
                    // counting an error.
                    if (stx >= 0 && stx < etx)
                    {
                        // The packet keeps both delimiters, so STX at 4 and ETX at 20 give 17
                        // bytes.
                        var len = etx - stx + 1;
                        var packet = new byte[len];
                        Array.Copy(bot.Buffer, stx, packet, 0, len);

                        // Exactly 12 semicolons (0x3B) are required, and any other count marks the
                        // packet invalid and counts an error.
                        if (packet.Count(x => x == 0x3b) == 12)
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
                    }

                    // Everything through the ETX is removed, including stray bytes before the STX.
                    var newLen = bot.Buffer.Length - etx - 1;
                    var tmp = new byte[newLen];
                    Array.Copy(bot.Buffer, etx + 1, tmp, 0, newLen);
                    Array.Resize(ref bot.Buffer, newLen);
                    Array.Copy(tmp, 0, bot.Buffer, 0, newLen);

                    etx = Util.Find(bot.Buffer, 0x3);
                }
            }
            catch (Exception e)
            {
                // An exception counts an error, logs it and publishes it on OnProtocolPacketError.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.viewAll_protocol" + e.Message);

                OnProtocolPacketError.OnNext(
                    new Error(
                        GetType().Name,
                        bot.Botnum,
                        e
                    ));
            }

            return bot;
        }
    }
}
