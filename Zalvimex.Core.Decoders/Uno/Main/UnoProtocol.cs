/*
 * Frames Uno messages from the bytes gathered in bot.Buffer. A frame runs from the first 248 byte
 * through the next 13 byte, inclusive. Each frame is decoded, given team names and published on
 * BotDecodedSubject. Bytes after the last 13 stay in the buffer for the next call.
 */
namespace Zalvimex.Core.Decoders.Uno.Main
{
    using System;
    using Zalvimex.Core.Decoders.Configuration;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    ///     Frames Uno packets.
    /// </summary>
    public class UnoProtocol : ProtocolCommonDecoder
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="UnoProtocol" /> class.
        /// </summary>
        /// <param name="decoder">external decoder implementation</param>
        public UnoProtocol(IDecoder decoder)
            : base(decoder)
        {
        }

        /// <summary>
        /// Frame the package.
        /// </summary>
        /// <param name="bot">The bot holding the received buffer.</param>
        /// <param name="parms">The parameters.</param>
        /// <returns>Bot with data</returns>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var index = Util.Find(bot.Buffer, 13);
                // The loop runs once for each 13 byte, and every pass removes bytes up to and
                // including it. For example, [248,a,b,13,248,c] decodes [248,a,b,13], with length
                // 3 − 0 + 1 = 4, and leaves [248,c].
                while (index >= 0)
                {
                    var start = Util.Find(bot.Buffer, 248);
                    // With no 248 before the 13, the bytes up to the 13 are dropped undecoded. A
                    // 248 found after the 13 stays in the buffer for a later frame.
                    if (start >= 0 && start < index)
                    {
                        bot.ValidPacket = true;
                        var length = index - start + 1;
                        var uno_msg = new byte[length];
                        Array.Copy(bot.Buffer, start, uno_msg, 0, length);
                        bot = this.Decode(bot, uno_msg);
                        bot = this.InsertSportTeamNames(bot, parms);
                        this.BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.ValidPacket = false;
                    }

                    // Everything after the 13 becomes the new buffer. If the 13 is the last byte,
                    // the buffer becomes empty and the loop ends.
                    var newBufferLenght = bot.Buffer.Length - index - 1;
                    var newBuffer = new byte[newBufferLenght];
                    Array.Copy(bot.Buffer, index + 1, newBuffer, 0, newBufferLenght);
                    bot.Buffer = new byte[newBufferLenght];
                    Array.Copy(newBuffer, 0, bot.Buffer, 0, newBufferLenght);
                    index = Util.Find(bot.Buffer, 13);
                }
            }
            catch (Exception err)
            {
                // An exception ends the loop without trimming that frame, so the buffer keeps
                // those bytes for the next call.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.uno_protocol: " + err.Message);
                this.OnProtocolPacketError.OnNext(new Error(this.GetType().Name, bot.Botnum, err));
            }

            return bot;
        }
    }
}
