/*
 * Cuts complete frames out of a bot's receive buffer, checks their length and checksum, and hands
 * good frames to the base decoder before publishing the bot. A frame runs from the first byte
 * valued 2 to the first byte valued 3, plus one trailing checksum byte. Each pass removes
 * everything up to that checksum byte, so bytes before the start marker are dropped unparsed. Any
 * exception adds one packet error and is published on the error subject.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Westerstrand.Main
{
    public class WesterstrandProtocol : ProtocolCommonDecoder
    {
        public WesterstrandProtocol(IDecoder decoder) :
            base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int end = Util.Find(bot.Buffer, (byte)3);

                // The loop waits until the byte after the end marker has arrived, because that
                // byte is the checksum.
                while (end >= 0 && bot.Buffer.Length - 1 >= end + 1)
                {
                    int start = Util.Find(bot.Buffer, (byte)2);

                    if (start >= 0 && start < end)
                    {
                        // For example, start 0 and end 88 give len 90, the only length accepted
                        // below, with the checksum in packet[89].
                        int len = end - start + 2;
                        var packet = new byte[len];
                        Array.Copy(bot.Buffer, start, packet, 0, len);

                        if (len == 90 && IsChecksumOk(packet))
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
                    // The tail is copied aside first because Array.Resize keeps the head of the
                    // array, not the tail. With 100 buffered bytes and end 88, the 10 bytes from
                    // index 90 become the new buffer.
                    var buffer = new byte[resetlen];

                    Array.Copy(bot.Buffer, end + 2, buffer, 0, resetlen);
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

        /// <summary>
        /// An exception from the checksum routine is reported as a failed check instead of reaching
        /// FramePackage's handler.
        /// </summary>
        private bool IsChecksumOk(byte[] packet)
        {
            try
            {
                return DecoderCommon.XORCheckSum(packet, 1, 89) == packet[89];
            }
            catch
            {
                return false;
            }
        }
    }
}
