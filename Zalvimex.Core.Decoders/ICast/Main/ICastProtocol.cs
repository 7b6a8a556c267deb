/*
 * Cuts ICast text packets out of a bot's receive buffer and hands each one to the decoder.
 * FramePackage strips zero bytes and finds the end marker through GetPacketLastPosition. It takes
 * everything from the buffer start through that marker as one packet, which is decoded and
 * published when it splits into 14 fields. The packet is then removed and the search repeats until
 * no marker is left. An exception ends the loop, adds a packet error and is published on
 * OnProtocolPacketError.
 */
using System;
using System.Linq;
using System.Text;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.ICast.Main
{
    public class ICastProtocol : ProtocolCommonDecoder
    {
        public ICastProtocol(IDecoder decode) : base(decode) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                bot.Buffer = bot.Buffer.Where(b => b != 0x00).ToArray();

                var etx = GetPacketLastPosition(bot.Buffer, Encoding.ASCII.GetString(bot.Buffer));

                while (etx >= 0)
                {
                    // The +4 covers the marker letters after the found one: "Game Time" at 100
                    // gives etx 105 and a 109-byte packet ending on its final 'e'.
                    var packet = new byte[etx + 4]; // 4 for the end byte (;;0x24)

                    Array.Copy(bot.Buffer, 0, packet, 0, etx + 4);

                    if (Encoding.ASCII.GetString(packet).Split( ';' ).Length == 14)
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

                    // aux is Length - etx - 4, the count of bytes after the packet; those bytes
                    // become the new buffer.
                    var aux = bot.Buffer.Length - (etx + 3) - 1;
                    var buffer = new byte[aux];
                    Array.Copy(bot.Buffer, etx + 4, buffer, 0, aux);
                    Array.Resize(ref bot.Buffer, aux);
                    Array.Copy(buffer, 0, bot.Buffer, 0, aux);
                    etx = GetPacketLastPosition(bot.Buffer, Encoding.ASCII.GetString(bot.Buffer));
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.icast_protocol" + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }
            return bot;
        }

        /// <summary>
        /// Returns the 'T' of the first "Game Time" when the buffer contains it, else the 'H' of the
        /// first "Intermission Half" when it contains that, else -1. The letter found is the one in
        /// the marker.
        /// </summary>
        private int GetPacketLastPosition(byte[] buffer, string bufferAsString)
        {
            if (bufferAsString.Contains("Game Time"))
            {
                return bufferAsString.IndexOf("Game Time", StringComparison.Ordinal) + 5; // perimeter is T
            }
            if (bufferAsString.Contains("Intermission Half"))
            {
                return bufferAsString.IndexOf("Intermission Half", StringComparison.Ordinal) + 13; // perimeter is  H
            }
            return -1;
        }
    }
}
