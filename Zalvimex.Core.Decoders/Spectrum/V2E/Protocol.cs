/*
 * Frames the bot's buffer for the V2E Spectrum format by searching for the 0x0A, 0x00 byte pair.
 * The bytes before the pair form a frame that is decoded, given team names and published only when
 * it is 36 or 44 bytes long; any other length counts a packet error. Each pass drops the frame and
 * the 0x0A at endIndex, then searches the rest. An exception ends the pass, counts one error and
 * is published through OnProtocolPacketError.
 */
using System;

namespace Zalvimex.Core.Decoders.Spectrum.V2E
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(Utilities.IDecoder decoder) : base(decoder) { }

        public override Configuration.Bot FramePackage(Configuration.Bot bot, Configuration.Parms parms)
        {
            try
            {
                var endIndex = Utilities.Util.Find(bot.Buffer, 0x0A, 0x00);
                while(endIndex >= 0)
                {
                    var tempbuffer = new byte[endIndex];
                    Array.Copy(bot.Buffer, 0, tempbuffer, 0, endIndex);

                    // 0x24 and 0x2C are 36 and 44; the V2E sport decoders read no index above 31,
                    // so frames of either length cover every byte they read.
                    if (tempbuffer.Length == 0x24 || tempbuffer.Length == 0x2C)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, tempbuffer);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.PacketErrors++;
                        bot.ValidPacket = false;
                    }

                    var tempCount = bot.Buffer.Length - endIndex - 1;
                    var temparray = new byte[tempCount];
                    Array.Copy(bot.Buffer, endIndex + 1, temparray, 0, tempCount);
                    bot.Buffer = new byte[tempCount];
                    Array.Copy(temparray, 0, bot.Buffer, 0, tempCount);

                    endIndex = Utilities.Util.Find(bot.Buffer, 0x0A, 0x00);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Utilities.Debug.Print("PacketDecoders.Spectrum_protocol: " + e.Message);
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
