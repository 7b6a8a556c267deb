/*
 * Splits the byte stream held in bot.Buffer into length-prefixed frames, checks each frame's
 * checksum and hands valid frames on for decoding. Byte 3 gives the payload length len, and len +
 * 6 bytes form one frame whose first byte must be a FairPlayCodes key. A valid frame is decoded
 * through the inherited Decode, passed through InsertSportTeamNames, published on
 * BotDecodedSubject and cut from the front of the buffer. Any rejected start position costs one
 * byte, so the next byte is tried as a frame start.
 */
namespace Zalvimex.Core.Decoders.Fairplay.Main
{
    using Zalvimex.Core.Decoders.Configuration;
    using Zalvimex.Core.Decoders.Utilities;
    using System;

    public class AutodetectProtocol : ProtocolCommonDecoder
    {
        public AutodetectProtocol(IDecoder decode)
            : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // The 14-byte floor applies even to shorter frames, so a frame with len below 8 at
                // the end of the buffer waits for more bytes. Example: len = 10 gives a 16-byte
                // frame; from a 20-byte buffer the 4 leftover bytes wait for the next call.
                while (bot.Buffer.Length >= 14)
                {
                    int len = bot.Buffer[3];

                    // An incomplete frame waits for more data; a zero length or an unknown code
                    // drops one byte and resyncs on the next byte.
                    if (len != 0 && bot.Buffer.Length < (6 + len))
                    {
                        break;
                    }

                    // Given the break above, any nonzero len that reaches here has its whole frame
                    // buffered, so the final else handles only len == 0.
                    if (len != 0 && bot.Buffer.Length >= (6 + len))
                    {
                        if (Autodetect.FairPlayCodes.TryGetValue(bot.Buffer[0], out var vendorSport))
                        {
                            var slice = new byte[len + 6];

                            Array.Copy(bot.Buffer, 0, slice, 0, len + 6);

                            var sum = DecoderCommon.CheckSum2(slice, 0, 2);

                            // The stored checksum is little-endian in the frame's last two bytes.
                            // For len = 10 the low byte is slice[14] and the high byte is
                            // slice[15].
                            var crc = slice[len + 5] * 256 + slice[len + 4];

                            if (sum == crc)
                            {
                                bot.ValidPacket = true;

                                bot = Decode(bot, slice);

                                bot = InsertSportTeamNames(bot, parms);

                                BotDecodedSubject.OnNext(bot);
                                
                                var remain = (bot.Buffer.Length - 6) - len;
                                var temp = new byte[remain];

                                Array.Copy(bot.Buffer, len + 6, temp, 0, remain);
                                bot.Buffer = new byte[remain];
                                Array.Copy(temp, 0, bot.Buffer, 0, remain);
                            }
                            else
                            {
                                RemoveOneByteOfBotBuffer(bot);
                            }
                        }
                        else
                        {
                            RemoveOneByteOfBotBuffer(bot);
                        }
                    }
                    else
                    {
                        RemoveOneByteOfBotBuffer(bot);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop for this call, and the buffer stays as it was at the
                // throw.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.FairPlayProtocoll: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(this.GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }

        #region Private methods

        private void RemoveOneByteOfBotBuffer(Bot bot)
        {
            var length = bot.Buffer.Length - 1;
            var temp = new byte[length];

            Array.Copy(bot.Buffer, 1, temp, 0, length);
            bot.Buffer = new byte[length];
            Array.Copy(temp, 0, bot.Buffer, 0, length);
        }

        #endregion    //Private methods
    }
}
