/*
 * Frames BlueVane packets between STX (0x02) and ETX (0x03) bytes and hands only the payload,
 * without either marker, to the decoder before publishing the result. Each pass finds the first
 * ETX in the remaining buffer and pairs it with the first STX.
 */
namespace Zalvimex.Core.Decoders.BlueVane.Main
{
    using System;

    using Configuration;
    using Utilities;

    internal class BlueVaneProtocol : ProtocolCommonDecoder
    {
        public BlueVaneProtocol(IDecoder decode) : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var etx = Util.Find(bot.Buffer, 3);
                while (etx >= 0)
                {
                    var stx = Util.Find(bot.Buffer, 2);
                    // For example, STX at 0 and ETX at 3 give a two-byte payload from indexes 1
                    // and 2.
                    if (stx >= 0 && stx < etx)
                    {
                        var buffercnt = etx - stx - 1;
                        var subbuffer = new byte[buffercnt];
                        Array.Copy(bot.Buffer, stx + 1, subbuffer, 0, buffercnt);

                        bot.ValidPacket = true;
                        bot = Decode(bot, subbuffer);
                        bot = InsertSportTeamNames(bot, parms);

                        BotDecodedSubject.OnNext(bot);
                        // Trimming through the ETX means the next STX search starts in unread
                        // data.
                        var buflen = bot.Buffer.Length - etx - 1;
                        var flushbuffer = new byte[buflen];
                        Array.Copy(bot.Buffer, etx + 1, flushbuffer, 0, buflen);
                        Array.Resize(ref bot.Buffer, buflen);
                        Array.Copy(flushbuffer, 0, bot.Buffer, 0, buflen);
                        etx = Util.Find(bot.Buffer, 3);
                    }
                    else
                    {
                        // With no STX before the ETX, everything through the ETX is dropped and
                        // the loop stops, so any later complete frames wait for the next call.
                        var buflen = bot.Buffer.Length - etx - 1;
                        var postbuffer = new byte[buflen];
                        Array.Copy(bot.Buffer, etx + 1, postbuffer, 0, buflen);
                        Array.Resize(ref bot.Buffer, buflen);
                        Array.Copy(postbuffer, 0, bot.Buffer, 0, buflen);
                        etx = -1;
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.BlueVaneProtocol" + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }
            return bot;
        }
    }
}
