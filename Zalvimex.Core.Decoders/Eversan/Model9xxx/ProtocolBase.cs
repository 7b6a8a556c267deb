/*
 * Splits bot.Buffer into frames, each running from one marker byte up to the next marker byte, and
 * handles them one at a time. Each frame is decoded, gets team names added, is pushed to
 * BotDecodedSubject, and is then cut from the buffer.
 */
using System;
using System.Diagnostics;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.Eversan.Model9xxx
{
    public class ProtocolBase : ProtocolCommonDecoder
    {
        /// <summary>
        /// Marker byte set by the subclass. It starts a frame and also ends the frame before it.
        /// </summary>
        private readonly byte _code;

        public ProtocolBase(IDecoder decode, byte code) : base(decode)
        {
            _code = code;
        }


        public override Bot FramePackage(Bot bot, Parms parms)
        {

            try
            {
                var start = Util.Find(bot.Buffer, _code);
                // A frame is complete only once a second marker follows it, so the bytes from the
                // last marker onward wait for more data.
                var next = Util.FindOffset(bot.Buffer, _code, start + 1);
                while (start >= 0 && next > start)
                {
                    var len = next - start;
                    if (bot.Buffer.Length >= len)
                    {
                        var packet = new Byte[len];
                        Array.Copy(bot.Buffer, start, packet, 0, len);

                        bot.ValidPacket = true;

                        bot = Decode(bot, packet);

                        bot = InsertSportTeamNames(bot, parms);

                        BotDecodedSubject.OnNext(bot);

                        //remove the processed msg
                        var rembuflen = bot.Buffer.Length - len - start;
                        // Drops the frame and every byte before it. Example: buffer
                        // [x,131,a,b,131,c] gives start 1, next 4 and len 3, which leaves [131,c].
                        var tempbuf = new Byte[rembuflen];
                        Array.Copy(bot.Buffer, start + len, tempbuf, 0, rembuflen);
                        Array.Resize(ref bot.Buffer, rembuflen);
                        Array.Copy(tempbuf, 0, bot.Buffer, 0, rembuflen);

                        start = Util.Find(bot.Buffer, _code);
                        next = Util.FindOffset(bot.Buffer, _code, start + 1);

                    }
                }

            }
            catch (System.Exception ex)
            {
                // Any exception ends framing for this call. The error is counted and published,
                // and the buffer is left as it stood.
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.EvesranModel9xxxProtocolBase: {ex.Message}");
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
            }
            return bot;
        }
    }
}
