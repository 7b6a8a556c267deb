/*
 * Frames command data from a bot's buffer. A frame runs from the first byte valued 63 to the first
 * byte valued 3, plus one checksum byte, and has no fixed length. The XOR result is compared with
 * that last byte, and frames that match go to the base decoder and are published. Each pass drops
 * all bytes through the checksum byte, and an exception adds one packet error and goes to the
 * error subject.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Westerstrand.Model200
{
    public class Westerstrand200Protocol : ProtocolCommonDecoder
    {
        public Westerstrand200Protocol(IDecoder decoder) :
            base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int end = Util.Find(bot.Buffer, (byte)3);

                while (end >= 0 && bot.Buffer.Length - 1 >= end + 1)
                {
                    int start = Util.Find(bot.Buffer, (byte)63);

                    if (start >= 0 && start < end)
                    {
                        int len = end - start + 2;
                        var packet = new byte[len];
                        Array.Copy(bot.Buffer, start, packet, 0, len);

                        // The result is checked against the last byte, packet[len - 1]; for
                        // example, start 0 and end 6 give len 8 and a comparison with packet[7].
                        byte xorChecksum = DecoderCommon.XORCheckSum(packet, 0, len - 1);

                        // We do not take account control code in checksum.
                        if (xorChecksum == 0x02 || xorChecksum == 0x03)
                            xorChecksum = 0x20;

                        // Because of the substitution above, a frame whose computed value is 2 or
                        // 3 must carry 0x20 in its last byte to pass.
                        if (xorChecksum == packet[len - 1])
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

                    // New Buffer                        
                    int resetlen = bot.Buffer.Length - end - 2;
                    var buffer = new byte[resetlen];

                    Array.Copy(bot.Buffer, end + 2, buffer, 0, resetlen);
                    // The tail is staged in a temporary array because Array.Resize keeps the head
                    // of the buffer, not the tail.
                    Array.Resize(ref bot.Buffer, resetlen);
                    Array.Copy(buffer, 0, bot.Buffer, 0, resetlen);

                    end = Util.Find(bot.Buffer, (byte)3);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Zalvimex.Core.Decoders.Utilities.Debug.Print("PacketDecoders.westerstrand_protocol" + e.Message);
                OnProtocolPacketError.OnNext(new Error($"{this.GetType().Name}", bot.Botnum, e));
            }

            return bot;
        }
    }
}
