/*
 * Finds frames in bot.Buffer that begin with the stream's vendor code byte, checks each by
 * checksum, and decodes, names and publishes the valid ones. Byte 3 of a frame holds len, and the
 * whole frame is 6 + len bytes, ending in a two-byte checksum. A valid frame is cut from the
 * buffer, while a bad checksum drops only the marker byte so the scan resumes at the next
 * occurrence.
 */
using System;
using System.Diagnostics;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    public class Protocol : ProtocolCommonDecoder
    {
        // Constructor
        public Protocol(IDecoder decode) : base(decode)
        {
        }


        public override Bot FramePackage(Bot bot, Parms parms)
        {
            var pos = -1;
            try
            {

                // Nothing is parsed until at least 14 bytes have arrived.
                if (bot.Buffer.Length >= 14)
                {
                    pos = Util.Find(bot.Buffer, (Byte)bot.VendorCode);
                    // The length is read only when offset 3 exists in the buffer; otherwise it is
                    // 0.
                    var len = pos >= 0 && pos + 3 < bot.Buffer.Length ? bot.Buffer[pos + 3] : (byte)0;

                    // The loop stops when the next frame is not fully buffered yet, leaving it for
                    // a later call.
                    while (pos >= 0 && bot.Buffer.Length >= pos + 6 + len)
                    {
                        var packet = new Byte[len + 6];
                        Array.Copy(bot.Buffer, pos, packet, 0, len + 6);

                        //make sure the checksum is valid
                        var cs1 = DecoderCommon.CheckSum2(packet, 0, 2);
                        // The checksum is stored low byte first. For len 4 it sits in bytes 8 and
                        // 9, and the values 0x34 and 0x12 give 0x1234.
                        var cs2 = (packet[len + 5] * 256) + packet[len + 4];

                        //verify by checksum
                        if (cs1 == cs2)
                        {

                            bot.ValidPacket = true;

                            bot = Decode(bot, packet);

                            bot = InsertSportTeamNames(bot, parms);

                            BotDecodedSubject.OnNext(bot);

                            //remove the processed msg
                            var rembuflen = bot.Buffer.Length - pos - 6 - len;
                            // Drops the frame and any bytes before it, keeping everything from pos
                            // + len + 6 on.
                            var tempbuf = new Byte[rembuflen];
                            Array.Copy(bot.Buffer, pos + len + 6, tempbuf, 0, rembuflen);
                            bot.Buffer = new Byte[rembuflen];
                            Array.Copy(tempbuf, 0, bot.Buffer, 0, rembuflen);

                            pos = Util.Find(bot.Buffer, (byte)bot.VendorCode);

                            // The loop ends when no marker remains or when the marker's length
                            // byte has not arrived yet.
                            if (pos < 0 || pos + 3 >= bot.Buffer.Length)
                                break;

                            len = bot.Buffer[pos + 3];
                        }
                        else
                        {
                            // An error is counted only when len minus 6 is not a multiple of 8.
                            // Len 14 gives 8 and no count, while len 10 gives 4 and one count.
                            if ((len - 6) % 8 != 0) //If len is invalid, then increment error count by 1
                                bot.PacketErrors++;

                            bot.ValidPacket = false;
                            //check sum is invalid remove the processed msg

                            var rembuflen = bot.Buffer.Length - pos - 1;
                            // Discards bytes only up to and including the marker, so the scan
                            // moves on to the next marker value in the buffer.
                            var tempbuf = new Byte[rembuflen];
                            Array.Copy(bot.Buffer, pos + 1, tempbuf, 0, rembuflen);
                            bot.Buffer = new Byte[rembuflen];
                            Array.Copy(tempbuf, 0, bot.Buffer, 0, rembuflen);

                            pos = Util.Find(bot.Buffer, (byte)bot.VendorCode);


                            if (pos < 0 || pos + 3 >= bot.Buffer.Length)
                                break;

                            len = bot.Buffer[pos + 3];
                        }

                    }
                }
            }
            catch
            {
                //remove the processed msg
                var rembuflen = bot.Buffer.Length - pos - 1;
                // On any exception the marker byte at pos is dropped. With pos still -1, the whole
                // buffer is copied back unchanged.
                var tempbuf = new Byte[rembuflen];
                Array.Copy(bot.Buffer, pos + 1, tempbuf, 0, rembuflen);
                bot.Buffer = new Byte[rembuflen];
                Array.Copy(tempbuf, 0, bot.Buffer, 0, rembuflen);
            }
            return bot;
        }
    }
}
