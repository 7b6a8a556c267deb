/*
 * Splits a bot's receive buffer into records that end in a carriage return (0x0D). Records
 * starting with the bytes 0xB5 0x65 go to the shared decode path, and each decoded result is
 * published. FramePackage consumes records in order and leaves any trailing bytes that have no
 * terminator in bot.Buffer for the next call.
 */
namespace Zalvimex.Core.Decoders.AtlasServisCZ.Main
{
    using System;

    using Zalvimex.Core.Decoders.Configuration;
    using Zalvimex.Core.Decoders.Utilities;

    public class AtlasServisCZProtocol : ProtocolCommonDecoder
    {
        public AtlasServisCZProtocol(IDecoder decoder) : base(decoder) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var cr13 = Util.Find(bot.Buffer, 0x0D);
                while (cr13 >= 0)
                {
                    var subbuffer = new byte[cr13];
                    Array.Copy(bot.Buffer, 0, subbuffer, 0, cr13);
                    // The two header bytes stay in the slice passed to Decode. A record shorter
                    // than two bytes, including an empty one from back-to-back terminators, only
                    // counts as a packet error.
                    if (subbuffer.Length >= 2 && subbuffer[0] == 0xb5 && subbuffer[1] == 0x65)
                    {
                        // Valid packet/Decode
                        bot.ValidPacket = true;
                        bot = Decode(bot, subbuffer);
                        bot = InsertSportTeamNames(bot, parms);

                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {   // Invalid packet. Shift, just shift
                        bot.PacketErrors++;
                        bot.ValidPacket = false;
                    }
                    // remove bytes from the buffer that has been read
                    var buflen = bot.Buffer.Length - cr13 - 1;
                    // Drops the record and its terminator: for buffer B5 65 31 0D 41, cr13 is 3
                    // and buflen is 5 - 3 - 1 = 1, leaving just 41.
                    var alteredbuffer = new byte[buflen];
                    Array.Copy(bot.Buffer, cr13 + 1, alteredbuffer, 0, buflen);
                    Array.Resize(ref bot.Buffer, buflen);
                    Array.Copy(alteredbuffer, 0, bot.Buffer, 0, buflen);
                    cr13 = Util.Find(bot.Buffer, 0x0D);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.AtlasServisCZ_protocol" + e);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
