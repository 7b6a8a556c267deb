/*
 * Frames Mondo packets found between 0x02 and 0x03 bytes in a bot's buffer. Each accepted packet
 * is decoded, given team names and published through BotDecodedSubject. Each pass cuts the buffer
 * just past the first 0x03, whether or not a packet was taken, so a trailing incomplete packet
 * waits for more data.
 */
namespace Zalvimex.Core.Decoders.Mondo.Main
{
    using System;
    using System.Reactive.Subjects;
    using Zalvimex.Core.Decoders.Configuration;
    using Zalvimex.Core.Decoders.Utilities;

    public class MondoProtocol : ProtocolCommonDecoder
    {
        /// <summary>
        /// Constructor
        /// Copies reference to broadcaster Subject
        /// </summary>
        /// <param name="decoder"></param>
        public MondoProtocol(IDecoder decoder) : base(decoder)
        {
        }

        /// <summary>
        /// Frames and decodes the packets found in the buffer.
        /// </summary>
        /// <param name="bot">Input Bot object with buffer deque</param>
        /// <returns>Packets decoded from the buffer</returns>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var indexWhereEtxIs = Util.Find(bot.Buffer, 0x3);

                while (indexWhereEtxIs >= 0)
                {

                    var startIndex = Util.Find(bot.Buffer, 0x2);
                    // If the 0x02 is missing or comes after the 0x03, no packet is taken, but the
                    // bytes up to the 0x03 are still dropped below.
                    if (startIndex >= 0 && startIndex < indexWhereEtxIs)
                    {
                        // The length includes both markers: 0x02 at 2 and 0x03 at 9 give 8 bytes.
                        // It is at least 2, so packet[1] exists.
                        var length = indexWhereEtxIs - startIndex + 1;
                        var packet = new byte[length];
                        Array.Copy(bot.Buffer, startIndex, packet, 0, length);

                        // packet[1] is a byte, so only the upper bound of 6 can reject a packet; a
                        // rejected packet only adds to the error count.
                        if (packet[1] >= 0 && packet[1] <= 6)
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

                    // Keeps what follows the 0x03: a 20-byte buffer with 0x03 at 9 leaves 10
                    // bytes.
                    var endOfBuffer = bot.Buffer.Length - indexWhereEtxIs - 1;
                    var tmp = new byte[endOfBuffer];
                    Array.Copy(bot.Buffer, indexWhereEtxIs + 1, tmp, 0, endOfBuffer);
                    bot.Buffer = new byte[endOfBuffer];
                    Array.Copy(tmp, 0, bot.Buffer, 0, endOfBuffer);

                    indexWhereEtxIs = Util.Find(bot.Buffer, 0x3);
                }
            }
            catch (Exception e)
            {
                // An exception ends framing for this call, leaving the buffer as trimmed so far,
                // and the error is counted and published.
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.Mondo_Protocol: {e.Message + e.StackTrace}");
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name, bot.Botnum, e));
            }

            return bot;
        }
    }
}
