/*
 * Splits the bot's buffer into newline-terminated frames for the Main Spectrum format. A frame
 * starting with 0x3E is decoded, given team names and published; any other frame only raises the
 * error count. Each pass drops the frame and its 0x0A, and data with no newline yet stays in the
 * buffer for the next call.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Spectrum.Main
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decoder) : base(decoder) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var endIndex = Util.Find(bot.Buffer, 0x0A);
                while (endIndex >= 0)
                {
                    var tempBuffer = new byte[endIndex];
                    Array.Copy(bot.Buffer, 0, tempBuffer, 0, endIndex);

                    // The length test sends an empty line (0x0A at index 0) to the error branch
                    // instead of indexing an empty array.
                    if (tempBuffer.Length > 0 && tempBuffer[0] == 0x3E)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, tempBuffer);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.PacketErrors++;
                        bot.ValidPacket = false;
                    }

                    // Worked case: buffer ">1\nAB" has endIndex 2, so tempCount is 5 − 2 − 1 = 2
                    // and the buffer becomes "AB".
                    var tempCount = bot.Buffer.Length - endIndex - 1;
                    var temparray = new byte[tempCount];
                    Array.Copy(bot.Buffer, endIndex + 1, temparray, 0, tempCount);
                    bot.Buffer = new byte[tempCount];
                    Array.Copy(temparray, 0, bot.Buffer, 0, tempCount);

                    endIndex = Util.Find(bot.Buffer, 0x0A);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.Spectrum_protocol: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
