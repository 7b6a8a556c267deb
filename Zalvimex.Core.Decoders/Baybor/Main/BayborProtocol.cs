/*
 * Cuts Baybor packets out of the bot's receive buffer by length rather than by terminator. A
 * packet starts at the byte Util.FindGT locates against 0x80, and it is 14 bytes long when that
 * byte is one of the special types, otherwise 12. Every framed packet is marked valid, decoded,
 * given team names and published. The loop repeats until no start byte is found or the buffer is
 * shorter than a packet.
 */
using System;

using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System.Collections.Generic;

namespace Zalvimex.Core.Decoders.Baybor.Main
{
    public class BayborProtocol : ProtocolCommonDecoder
    {
        private readonly int _packetSize = 12;
        private readonly int _specialPacketSize = 14;
        /// <summary>
        /// Type bytes whose packets use the 14-byte length; 146 and 147 are the team-name packets
        /// the decoder reads.
        /// </summary>
        private readonly List<byte> _specialBytes = new List<byte> {146, 147, 150, 160, 190};

        public BayborProtocol(IDecoder decode) : base(decode) {}

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // Find a scoreboard score packet.
                var firstByte = Util.FindGT(bot.Buffer, 0x80);;
                var packetSize = firstByte >= 0 && _specialBytes.Contains(bot.Buffer[firstByte]) ? _specialPacketSize : _packetSize;
                while (firstByte >= 0 && bot.Buffer.Length >= packetSize)
                {
                    var lastByte = firstByte + (packetSize - 1);
                    var subbuffer = new byte[packetSize];
                    Array.Copy(bot.Buffer, firstByte, subbuffer, 0, packetSize);

                    bot.ValidPacket = true;

                    bot = Decode(bot, subbuffer);
                    bot = InsertSportTeamNames(bot, parms);

                    BotDecodedSubject.OnNext(bot);

                    // remove bytes from the buffer that has been read
                    var buflen = bot.Buffer.Length - (lastByte + 1);
                    // Bytes before firstByte are discarded along with the packet: firstByte 3 and
                    // size 12 give lastByte 14, so 15 bytes are removed.
                    var alteredbuffer = new byte[buflen];
                    Array.Copy(bot.Buffer, lastByte + 1, alteredbuffer, 0, buflen);
                    Array.Resize(ref bot.Buffer, buflen);
                    Array.Copy(alteredbuffer, 0, bot.Buffer, 0, buflen);
                    firstByte = Util.FindGT(bot.Buffer, 0x80);
                    packetSize = firstByte >= 0 && _specialBytes.Contains(bot.Buffer[firstByte]) ? _specialPacketSize : _packetSize;
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.BayborFramePackage" + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
