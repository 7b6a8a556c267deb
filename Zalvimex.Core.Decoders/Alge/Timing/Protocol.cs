/*
 * Splits the buffer on 0x0D terminators; the bytes before each 0x0D form one packet. A packet is
 * decoded, given team names and published only when it is 21 or 23 bytes long. Any other length
 * sets ValidPacket false and counts a packet error. Each pass drops the packet and its terminator,
 * and bytes after the last 0x0D stay for the next call.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Alge.Timing
{
     
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                #region while Start/End found
                var start = Util.Find(bot.Buffer, 0x0D);
                while (start >= 0)
                {
                    // The packet runs from buffer index 0 to just before the terminator, with no
                    // start marker. Two 0x0D bytes in a row yield an empty packet, which is
                    // counted as an error.
                    byte[] packet = new byte[start];
                    Array.Copy(bot.Buffer, 0, packet, 0, start);

                    if (packet.Length == 21 || packet.Length == 23)
                    {
                        bot.ValidPacket = true;
                        // decode packet
                        bot = Decode(bot, packet);
                        bot = InsertSportTeamNames(bot, parms);

                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                    }

                    // shift buffer to drop the processed portion
                    int size = bot.Buffer.Length - start - 1;
                    byte[] overflow = new byte[size];
                    Array.Copy(bot.Buffer, start + 1, overflow, 0, size);
                    Array.Resize(ref bot.Buffer, size);
                    Array.Copy(overflow, 0, bot.Buffer, 0, size);

                    start = Util.Find(bot.Buffer, 0x0D);
                }
                #endregion while Start/End found
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.alge_protocol" + ex.Message);
                OnProtocolPacketError.OnNext(new Error( GetType().Name ?? "", bot.Botnum, ex));
            }
            return bot;
        }
    }

}
