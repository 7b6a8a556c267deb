/*
 * Frames PannoneScore packets that begin with 0x82 and end with 0x83. Each is checked against an
 * XOR byte, the good ones are decoded and published, and the scanned bytes are then dropped.
 */
using System;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;
using Zalvimex.Core.Decoders.Configuration;

namespace Zalvimex.Core.Decoders.PannoneScore.Main
{

    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decode):base(decode){}

        public override Bot FramePackage(Bot bot, Parms parms)
        {

            #region try
            try
            {
                // The loop runs once per 0x83 in the buffer and takes the first 0x82 found
                // anywhere in it as the start.
                int offset = Util.Find(bot.Buffer, (byte)0x83);
                while (offset >= 0)
                {

                    int po;
                    po = Util.Find(bot.Buffer, (byte)0x82);
                    // With no 0x82 before this 0x83, nothing is decoded and ValidPacket keeps its
                    // earlier value, but the bytes are still dropped below.
                    if (po >= 0 && po < offset)
                    {

                        // With 0x82 at index 2 and 0x83 at index 9, L is 8 and the check covers
                        // the five bytes at indices 1 to 5 of the packet.
                        int L = offset - po + 1;
                        byte[] packet = new byte[L];
                        Array.Copy(bot.Buffer, po, packet, 0, L);

                        byte ch = DecoderCommon.XORCheckSum(packet, 1, L - 2);
                        // The expected XOR byte sits just before the 0x83 end byte.
                        if (packet[L - 2] == ch)
                        {
                            bot.ValidPacket = true;
                          bot = Decode( bot, packet);
                          bot = InsertSportTeamNames( bot, parms);
                            BotDecodedSubject.OnNext(bot);
                            
                        }
                        else
                            bot.ValidPacket = false;
                        
                    }
                    // Keeps only the bytes after the 0x83: a 20-byte buffer with 0x83 at index 9
                    // keeps bytes 10 to 19.
                    var left = bot.Buffer.Length - offset - 1;
                    var temp = new byte[left];
                    Array.Copy(bot.Buffer, offset + 1, temp, 0, left);
                    bot.Buffer = new byte[left];
                    Array.Copy(temp, 0, bot.Buffer, 0, left);

                    offset = Util.Find(bot.Buffer, (byte)0x83);
                }
            }
            #endregion

            #region catch
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.PannoneScoreProtocol: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }
            #endregion

            return bot;
        }
    }
}
