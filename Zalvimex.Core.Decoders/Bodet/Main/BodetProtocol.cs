/*
 * Cuts Bodet frames out of the bytes collected in bot.Buffer. A frame ends at the first 0x03 and
 * starts at the first 0x01, and a valid one has 0x02 as its third byte. The body after those three
 * bytes goes to Decode, team names are added and the bot is published on BotDecodedSubject. After
 * each end byte the buffer is cut down to what follows it, so a frame still missing its end byte
 * waits for the next call. Any exception stops the loop, adds one packet error and is sent on
 * OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Bodet.Main
{
    public class BodetProtocol : ProtocolCommonDecoder
    {
        public BodetProtocol(IDecoder decoder) : base(decoder) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var buffer = Util.Find(bot.Buffer, 0x03);
                while (buffer >= 0)
                {
                    // The start is searched from the buffer's beginning; if the first 0x01 lies
                    // after the end byte, the bytes up to the end are dropped with no error
                    // counted.
                    var offset = Util.Find(bot.Buffer, 0x01);
                    if (offset >= 0 && offset < buffer)
                    {
                        var packetlen = buffer - offset + 1;
                        var packet = new byte[packetlen];
                        Array.Copy(bot.Buffer, offset, packet, 0, packetlen);
                        // Now we know where packet is
                        // put it into the next layer
                        if (packet.Length > 2 && packet[0] == 0x01 && packet[2] == 0x02)
                        {
                            bot.ValidPacket = true;
                            var realpacket = new byte[(packetlen - 3)];
                            // For a 10-byte frame the body is 7 bytes, from index 3 through the
                            // trailing 0x03.
                            Array.Copy(packet, 3, realpacket, 0, packetlen - 3);
                            bot = Decode(bot, realpacket);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);  // Bat pub
                        }
                        else
                        {
                            bot.ValidPacket = false;
                            bot.PacketErrors++;
                        }
                    }

                    // now remove this packet from the buffer //
                    var newlen = bot.Buffer.Length - buffer - 1;
                    // Example: a 20-byte buffer with its end byte at index 9 keeps the 10 bytes
                    // from index 10 on.
                    var temp = new byte[newlen];
                    Array.Copy(bot.Buffer, buffer + 1, temp, 0, newlen);
                    bot.Buffer = new byte[newlen];
                    Array.Copy(temp, 0, bot.Buffer, 0, newlen);
                    buffer = Util.Find(bot.Buffer, 0x03);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.bodet: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
