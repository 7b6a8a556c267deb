/*
 * Recovers two-byte Electromech messages from a bot's receive buffer, one per loop pass. Each
 * message goes to Decode, after which team names are added and the bot is published. A message is
 * a byte with the high bit clear followed by one with the high bit set, and the pair is passed on
 * in reverse order, set byte first. Bytes that do not form such a pair are dropped, and when the
 * loop finishes, at most three trailing bytes remain for the next call.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using static Zalvimex.Core.Decoders.Utilities.Util;

namespace Zalvimex.Core.Decoders.Electromech.Main
{
    public class ProtocolV2 : ProtocolCommonDecoder
    {
        public ProtocolV2(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // The loop stops with three or fewer bytes left, and each pass removes at least
                // one byte, so it always ends.
                while (bot.Buffer.Length > 3)
                {
                    var headerFound = Find(bot.Buffer, (byte) 0x80, true);

                    // A match at index 0 has no preceding byte, so it falls through to dropping
                    // the first byte.
                    if (headerFound > 0) //found end of packet
                    {
                        if ((bot.Buffer[headerFound - 1] & 0x80) == 0 &&
                            (bot.Buffer[headerFound] & 0x80) == (byte) 0x80)
                        {
                            bot.ValidPacket = true;

                            var packet = new byte[2];
                            packet[0] = bot.Buffer[headerFound];
                            packet[1] = bot.Buffer[headerFound - 1];

                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);

                            //Remove first packet found ***********************
                            var newLength = bot.Buffer.Length - headerFound - 1;
                            // Example: a match at 3 in a 6-byte buffer leaves 6 − 3 − 1 = 2 bytes,
                            // which are indexes 4 and 5.
                            var tempBuffer = new byte[newLength];
                            Array.Copy(bot.Buffer, headerFound + 1, tempBuffer, 0, newLength);
                            bot.Buffer = new byte[newLength];
                            Array.Copy(tempBuffer, 0, bot.Buffer, 0, newLength);
                        }
                        else
                        {
                            bot.ValidPacket = false;
                            //remove junk all the way up to found match ********
                            var newLength = bot.Buffer.Length - headerFound;
                            // Only the bytes before the found byte are removed; the found byte
                            // itself stays at index 0.
                            var tempBuffer = new byte[newLength];
                            Array.Copy(bot.Buffer, headerFound, tempBuffer, 0, newLength);
                            bot.Buffer = new byte[newLength];
                            Array.Copy(tempBuffer, 0, bot.Buffer, 0, newLength);
                        }
                    }
                    else if (bot.Buffer.Length != 0)
                    {
                        bot.ValidPacket = false;
                        //remove first character ********************
                        var newLength = bot.Buffer.Length - 1;
                        var tempBuffer = new byte[newLength];
                        Array.Copy(bot.Buffer, 1, tempBuffer, 0, newLength);
                        bot.Buffer = new byte[newLength];
                        Array.Copy(tempBuffer, 0, bot.Buffer, 0, newLength);
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.electromech_protocol_v2: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, e));
            }
            return bot;
        }
    }
}
