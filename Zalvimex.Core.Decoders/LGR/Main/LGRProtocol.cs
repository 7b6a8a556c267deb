/*
 * Frames LGR packets from a bot's receive buffer; each runs from a 0x02 start byte to the next
 * 0x03 end byte, both included. FramePackage loops while an end byte is found and decodes and
 * publishes packets longer than three bytes. It then drops the buffer through that end byte and
 * keeps later bytes for the next call. Exceptions add a packet error and are published on
 * OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.LGR.Main
{
    public class LGRProtocol : ProtocolCommonDecoder
    {
        private const int START_OF_PACKET_IDENTIFIER = 0x02;
        private const int END_OF_PACKET_IDENTIFIER = 0x03;
        public LGRProtocol(IDecoder decode) : base(decode) { }

        public override Bot FramePackage(Bot bot, Parms parms)

        {
            try
            {
                var etx = Util.Find(bot.Buffer, END_OF_PACKET_IDENTIFIER);

                while (etx >= 0)
                {
                    var stx = Util.Find(bot.Buffer, START_OF_PACKET_IDENTIFIER);
                    // The start search runs from the buffer start; when no start byte comes before
                    // the end byte, the bytes through the end byte are discarded with no error
                    // counted.
                    if (stx >= 0 && stx < etx) //Start of Packet Found
                    {
                        var size = etx - stx + 1;
                        var packet = new byte[size];
                        Array.Copy(bot.Buffer, stx, packet, 0, size);

                        if (size > 3)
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
                    // Example: a 20-byte buffer with the end byte at 12 keeps the 7 bytes at 13 to
                    // 19.
                    var aux = bot.Buffer.Length - etx - 1;
                    var buffer = new byte[aux];
                    Array.Copy(bot.Buffer, etx + 1, buffer, 0, aux);
                    Array.Resize(ref bot.Buffer, aux);
                    Array.Copy(buffer, 0, bot.Buffer, 0, aux);
                    etx = Util.Find(bot.Buffer, END_OF_PACKET_IDENTIFIER); // END_OF_PACKET_IDENTIFIER
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Antatec_protocol" + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }
            return bot;
        }
    }
}
