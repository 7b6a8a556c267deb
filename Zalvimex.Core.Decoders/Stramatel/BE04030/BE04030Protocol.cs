/*
 * Cuts BE04030 frames out of the bytes buffered in a Bot, decodes each accepted one through the
 * base decoder, adds team names and publishes the Bot. A frame runs from where byte 248 is found
 * to where byte 13 is found, both ends included, and must be 55 bytes long. Each pass removes the
 * bytes through the end marker, so a partial frame stays in bot.Buffer after the call. The
 * rejected-frame counter belongs to the instance and carries over between calls.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Stramatel.BE04030
{
    public class BE04030Protocol(IDecoder decode) : ProtocolCommonDecoder(decode)
    {

        /// <summary>
        /// Counts rejected frames in a row across calls; an accepted frame resets it to zero.
        /// </summary>
        private int _consecutiveInvalidPackets = 0;
        const int MAX_CONSECUTIVE_INVALIDPACKETS = 10;

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var iPacketend = Util.Find(bot.Buffer, (byte) 13, (byte) 13);
                while (iPacketend >= 0)
                {
                    var iPacketstart = Util.Find(bot.Buffer, (byte) 248, (byte) 248);

                    if (iPacketstart >= 0)
                    {
                        if (iPacketstart < iPacketend)
                        {
                            var packetId = bot.Buffer[iPacketstart];
                            var iPktLen = iPacketend - iPacketstart + 1;
                            var btmpPkt = new byte[iPktLen];
                            Array.Copy(bot.Buffer, iPacketstart, btmpPkt, 0, iPktLen);

                            // packetId was read from the byte copied into btmpPkt[0], so the
                            // length decides: start 10 and end 64 give 64 - 10 + 1 = 55, which is
                            // accepted.
                            if (btmpPkt[0] == packetId && iPktLen == 55)
                            {
                                bot.ValidPacket = true;
                                bot = Decode(bot, btmpPkt);
                                bot = InsertSportTeamNames(bot, parms);
                                BotDecodedSubject.OnNext(bot);
                                _consecutiveInvalidPackets = 0;
                            }
                            else
                            {
                                _consecutiveInvalidPackets++;

                                // The error is raised only when the count equals the limit
                                // exactly; later failures add nothing until an accepted frame
                                // resets it.
                                if (_consecutiveInvalidPackets == MAX_CONSECUTIVE_INVALIDPACKETS)
                                {
                                    bot.PacketErrors++;
                                    bot.ValidPacket = false;
                                }
                            }
                        }
                    }

                    // Drops everything through the end marker, including bytes before the start or
                    // a frame whose end comes first; with Length 70 and end 64, the five bytes at
                    // 65 to 69 remain.
                    var buffLen = bot.Buffer.Length - iPacketend - 1;
                    var bTmpBfr = new byte[buffLen];
                    Array.Copy(bot.Buffer, iPacketend + 1, bTmpBfr, 0, buffLen);
                    Array.Resize(ref bot.Buffer, buffLen);
                    Array.Copy(bTmpBfr, 0, bot.Buffer, 0, buffLen);

                    iPacketend = Util.Find(bot.Buffer, (byte) 13, (byte) 13);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop for this call, and untrimmed bytes stay in the
                // buffer.
                bot.PacketErrors++;
                Debug.Print(@"PacketDecoders.stamatel_protocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
            }

            return bot;
        }
    }
}
