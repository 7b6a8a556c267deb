/*
 * Splits a bot's receive buffer at carriage returns (0x0d) and cleans each line with
 * Util.RemoveSpecialCharacters. Each line is decoded, given team names and published, then the
 * line and its terminator are removed from the buffer. No length or checksum test is applied, so
 * each line counts as a valid packet. Bytes after the last carriage return stay buffered for the
 * next call.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Compulink.Main
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decode) : base(decode) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var dakEof = Util.Find(bot.Buffer, (byte)0x0d);

                while (dakEof >= 0)
                {
                    var dak = new byte[dakEof];
                    Array.Copy(bot.Buffer, 0, dak, 0, dakEof);
                    dak = Util.RemoveSpecialCharacters(dak);

                    bot.ValidPacket = true;
                    bot = Decode(bot, dak);
                    bot = InsertSportTeamNames(bot, parms);

                    BotDecodedSubject.OnNext(bot);
                    // Keeps what follows the terminator. For example, a 10-byte buffer with 0x0d
                    // at index 4 keeps 5 bytes from index 5.
                    var cnt1 = bot.Buffer.Length - (dakEof + 1);
                    var buff = new byte[cnt1];
                    Array.Copy(bot.Buffer, dakEof + 1, buff, 0, cnt1);
                    Array.Resize(ref bot.Buffer, cnt1);
                    Array.Copy(buff, 0, bot.Buffer, 0, cnt1);
                    dakEof = Util.Find(bot.Buffer, (byte) 0x0d);
                }
                
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.CompulinkProtocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error($"{GetType().Name}", bot.Botnum, ex));
            }

            return bot;
        }
    }
}
