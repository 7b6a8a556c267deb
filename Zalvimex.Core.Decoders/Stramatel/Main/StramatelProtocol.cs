/*
 * Cuts Main Stramatel frames out of the bytes buffered in a Bot: a frame starts where one of six
 * channel bytes is found and ends at byte 13, and must span exactly 54 bytes. Accepted frames are
 * decoded, given team names and published, and consumed bytes are removed, so a partial frame
 * stays in bot.Buffer after the call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.Main
{
    public class StramatelProtocol(IDecoder decoder) : ProtocolCommonDecoder(decoder)
    {
        /// <summary>
        /// Start markers passed to FindInList; the byte found at the start is kept as packetId.
        /// </summary>
        private readonly List<byte> _channelBytes = [248, 249, 250, 251, 252, 253];

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var iPacketend = Util.Find(bot.Buffer, (byte) 13);
                while (iPacketend >= 0)
                {
                    var iPacketstart = Util.FindInList(bot.Buffer, _channelBytes);

                    if (iPacketstart >= 0)
                    {
                        if (iPacketstart < iPacketend)
                        {
                            var packetId = bot.Buffer[iPacketstart];
                            var iPktLen = iPacketend - iPacketstart + 1;
                            var btmpPkt = new byte[iPktLen];
                            Array.Copy(bot.Buffer, iPacketstart, btmpPkt, 0, iPktLen);
                            // Start 0 and end 53 give 53 - 0 + 1 = 54 and pass; a wrong length
                            // only clears ValidPacket and, unlike the BE04030 protocol, adds no
                            // packet error.
                            if (btmpPkt[0] == packetId && iPktLen == 54)
                            {
                                bot.ValidPacket = true;
                                bot = Decode(bot, btmpPkt);
                                bot = InsertSportTeamNames(bot, parms);
                                BotDecodedSubject.OnNext(bot);
                            }
                            else
                            {
                                bot.ValidPacket = false;
                            }
                        }
                    }

                    // Everything through the end byte is discarded, also when no start was found
                    // before it.
                    var buffLen = bot.Buffer.Length - iPacketend - 1;
                    var bTmpBfr = new byte[buffLen];
                    Array.Copy(bot.Buffer, iPacketend + 1, bTmpBfr, 0, buffLen);
                    Array.Resize(ref bot.Buffer, buffLen);
                    Array.Copy(bTmpBfr, 0, bot.Buffer, 0, buffLen);

                    iPacketend = Util.Find(bot.Buffer, (byte) 13);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop for this call and leaves the untrimmed bytes for the
                // next one.
                bot.PacketErrors++;
                Debug.Print(@"PacketDecoders.stamatel_protocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
            }

            return (bot);
        }
    }
}
