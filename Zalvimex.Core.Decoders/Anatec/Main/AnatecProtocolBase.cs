/*
 * Cuts frames out of a bot's byte buffer and decodes those whose length matches _packetSize. Each
 * frame runs from a byte 13 to a byte 10. A matching frame marks the bot valid, gets team names
 * added and is published on BotDecodedSubject. A frame of any other length marks the bot invalid
 * and counts an error. Subclasses only pick the expected length.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Anatec.Main
{
    public abstract class AnatecProtocolBase : ProtocolCommonDecoder
    {
        protected const int WIRELESS_PACKET_SIZE = 23;
        protected const int NORMAL_PACKET_SIZE = 13;
        /// <summary>
        /// Expected frame length, counting both marker bytes.
        /// </summary>
        protected int _packetSize;

        public AnatecProtocolBase(IDecoder decoder, int code) : base(decoder)
        {
            _packetSize = code;
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var lastIndexOf10 = Util.Find(bot.Buffer, 10);

                while (lastIndexOf10 >= 0)
                {
                    var firstIndexOf13 = Util.Find(bot.Buffer, (byte) NORMAL_PACKET_SIZE);

                    // If the 13 is missing or lies after the 10, there is no frame, but the bytes
                    // through the 10 are still discarded below.
                    if ((firstIndexOf13 >= 0) && (firstIndexOf13 < lastIndexOf10))
                    {
                        // The span is inclusive: a 13 at index 2 and a 10 at index 14 give 13
                        // bytes.
                        var byteArraySize = lastIndexOf10 - firstIndexOf13 + 1;
                        var thePacket = new byte[byteArraySize];
                        Array.Copy(bot.Buffer, firstIndexOf13, thePacket, 0, byteArraySize);

                        if (byteArraySize == _packetSize)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, thePacket);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                        {
                            bot.ValidPacket = false;
                            bot.PacketErrors++;
                        }
                    }

                    // Everything through the 10 is dropped whether it was decoded or not, and
                    // bytes after it stay for the next call.
                    var numRemainingItems = bot.Buffer.Length - lastIndexOf10 - 1;
                    var remainingBuffer = new byte[numRemainingItems];

                    Array.Copy(bot.Buffer, lastIndexOf10 + 1, remainingBuffer, 0, numRemainingItems);

                    Array.Resize(ref bot.Buffer, numRemainingItems);

                    Array.Copy(remainingBuffer, 0, bot.Buffer, 0, numRemainingItems);

                    lastIndexOf10 = Util.Find(bot.Buffer, 10);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends framing for this call, counts an error and is published on
                // OnProtocolPacketError.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Antatec_protocol" + ex.Message);
                OnProtocolPacketError.OnNext(new Error(this.GetType().Name, bot.Botnum,ex));

            }

            return bot;
        }
    }
}
