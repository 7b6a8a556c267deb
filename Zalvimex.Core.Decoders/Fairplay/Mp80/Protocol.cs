/*
 * Checks each framed MP80 buffer against its trailing checksum, decodes the buffers that match
 * through the base class, and publishes the bot after every framed buffer. A counter of
 * consecutive checksum failures decides when a bad streak is counted as a packet error.
 */
using Zalvimex.Core.Decoders.Configuration;
using System;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Mp80
{

    /// <summary>
    ///     Fairplay MP80 Packet Format
    ///     
    ///             [eye] [data] [eye] [data] ... [eye] [data] [chksum hi] [chksum lo] 
    ///
    ///     where
    ///         [chksum] = Is the sum of bytes excluding the last two (the checksum bytes). Above 0xFFFF only the lower 2 bytes are used.
    /// 
    /// </summary>

    public class Protocol : ProtocolCommonDecoder
    {
        /// <summary>
        /// This counter is reset by each valid packet. It counts only mismatches in a row.
        /// </summary>
        int _consecutiveInvalidChecksum = 0;
        const int MAX_CONSECUTIVE_INVALIDCHECKSUMS = 10;

        public Protocol(IDecoder decode) : base(decode)
        {
            
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                if (bot.Buffer.Length >= 4)
                {
                    var buffer = new byte[bot.Buffer.Length];
                    Array.Copy(bot.Buffer, 0, buffer, 0, bot.Buffer.Length);

                    // The checksum is computed over the copied buffer and compared with the
                    // big-endian value in the last two bytes. Example: 0x01 0x2C reads as 300.
                    var checkSum1 = DecoderCommon.CheckSum2(buffer, 0, 2);

                    //	initialize the result array
                    var checkSum2 = new byte[2];

                    Array.Copy(bot.Buffer, bot.Buffer.Length - 2, checkSum2, 0, 2);

                    var checkSumFromBuffer = (checkSum2[0] << 8) | (checkSum2[1]);

                    if (checkSum1 == checkSumFromBuffer)
                    {
                        bot.ValidPacket = true;

                        bot = Decode(bot, buffer);

                        bot = InsertSportTeamNames(bot, parms);

                        _consecutiveInvalidChecksum = 0;
                    }
                    else
                    {
                        _consecutiveInvalidChecksum++;
                        // The equality test fires once per streak, on the tenth mismatch. Later
                        // failures pass 10 and do not add errors until a valid packet resets the
                        // count. Below ten, ValidPacket keeps its earlier value.
                        if (_consecutiveInvalidChecksum == MAX_CONSECUTIVE_INVALIDCHECKSUMS)
                        {
                            bot.PacketErrors++;
                            bot.ValidPacket = false;
                        }
                    }

                    // The buffer is cleared whether or not the checksum matched, so the next frame
                    // starts empty.
                    bot.Buffer = new byte[0];

                    BotDecodedSubject.OnNext(bot);
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                bot.Buffer = new byte[0];
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
            }

            return bot;
        }
    }
}
