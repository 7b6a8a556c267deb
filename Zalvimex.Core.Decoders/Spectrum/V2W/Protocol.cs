/*
 * Splits the bot's receive buffer into frames that end at byte 10. It hands each frame of an
 * accepted length to the configured decoder, adds team names and publishes the result. Bytes after
 * the last delimiter stay in the buffer for the next call. Any exception counts as a packet error
 * and is published as an Error.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum.V2W
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decoder) : base(decoder)
        {

        }

        /// <summary>
        ///     Framing for Spectrum V2W image protocol
        /// </summary>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // find one end of a package
                var cr = Util.Find(bot.Buffer, 10);
                // The result of Util.Find is used as the delimiter's index, negative when there is
                // none; the frame is the cr bytes before the delimiter, with the delimiter left
                // out.
                while (cr >= 0)
                {
                    var pkt = new byte[cr];
                    // copy to existing fram
                    Array.Copy(bot.Buffer, 0, pkt, 0, cr);
                    // decode
                    if (pkt.Length == 35 || pkt.Length == 44 || pkt.Length == 41)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, pkt);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.ValidPacket = false;
                        bot.PacketErrors++;
                        Debug.Print(pkt.Length.ToString());
                    }
                    // copy remaining to new buffer
                    var ncr = bot.Buffer.Length - cr - 1;
                    var nBuf = new byte[ncr];
                    Array.Copy(bot.Buffer, cr + 1, nBuf, 0, ncr);
                    bot.Buffer = new byte[ncr];
                    Array.Copy(nBuf, 0, bot.Buffer, 0, ncr);
                    // find more packages
                    cr = Util.Find(bot.Buffer, 10);
                }
            }
            catch (Exception exc)
            {
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.Spectrum_protocol: {exc.Message}");
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, exc));
            }
            return bot;
        }
    }
}
