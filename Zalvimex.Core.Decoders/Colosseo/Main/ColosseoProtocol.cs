/*
 * Pulls Colosseo frames out of a bot's accumulated receive buffer and checks each frame's length
 * and checksum. Valid frames are decoded through the base Decode, given team names and published.
 * Every frame found, valid or not, is cut from the buffer before the next search. An exception
 * counts as a packet error and is published on OnProtocolPacketError.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Colosseo.Main
{
    public class ColosseoProtocol : ProtocolCommonDecoder
    {
        public ColosseoProtocol(IDecoder decode) : base(decode) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // Positions come from searching the buffer for bytes 3 and 1; the end search
                // begins one past dakStart.
                var dakStart = Util.Find(bot.Buffer, (byte)3, (byte)1);
                var dakEof = Util.FindOffset(bot.Buffer, (byte)3, (byte)1, dakStart + 1);

                while (dakStart > 0 && dakEof > dakStart)
                {
                    var length = dakEof - dakStart;
                    if (bot.Buffer.Length >= length)
                    {
                        var dak = new byte[length];
                        Array.Copy(bot.Buffer, dakStart, dak, 0, length);

                        var checkSumByte = DecoderCommon.XORCheckSum(dak, 0, length - 2);
                        checkSumByte |= 0x80;

                        // A frame is accepted when its length equals byte 1 plus 5 and the byte at
                        // length-2 matches DecoderCommon.XORCheckSum over offset 0 with count
                        // length-2, with bit 0x80 set. For example, byte 1 = 4 requires a 9-byte
                        // frame, and an XOR of 0x15 must appear as 0x95.
                        if (dak.Length == (dak[1] + 5) && checkSumByte == dak[length - 2])
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, dak);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                        {
                            bot.ValidPacket = false;
                        }
                        // Drops everything up to index dakStart-1+length and keeps the rest. For
                        // example, a 30-byte buffer with dakStart 5 and length 9 keeps the 17
                        // bytes from index 13.
                        var cnt1 = bot.Buffer.Length - length - (dakStart - 1 );
                        var buff = new byte[cnt1];
                        Array.Copy(bot.Buffer, ((dakStart - 1) + length), buff, 0, cnt1);
                        Array.Resize(ref bot.Buffer, cnt1);
                        Array.Copy(buff, 0, bot.Buffer, 0, cnt1);
                        dakStart = Util.Find(bot.Buffer, (byte)3, (byte)1);
                        dakEof = Util.FindOffset(bot.Buffer, (byte)3, (byte)1, dakStart + 1);
                    }
                }
            }
            catch (Exception ex)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.ColosseoProtocol Error: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error($"{GetType().Name}", bot.Botnum, ex));
            }
            return bot;
        }
    }
}
