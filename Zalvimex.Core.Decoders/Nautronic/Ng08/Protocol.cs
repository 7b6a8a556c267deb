/*
 * Cuts a Bot's receive buffer into packets and decodes each one. The end of a packet is the index
 * Util.FindGT gives for 128, and its start is where Util.FindInList finds one of four start bytes.
 * Each packet longer than two bytes goes through the wrapped decoder, gets team names from parms
 * and is pushed to BotDecodedSubject. The buffer is then trimmed past the end byte and the search
 * repeats.
 */
namespace Zalvimex.Core.Decoders.Nautronic.Ng08
{
    using System;
    using System.Collections.Generic;

    using Zalvimex.Core.Decoders.Configuration;
    using Zalvimex.Core.Decoders.Utilities;

    public class Protocol : ProtocolCommonDecoder
    {
        private readonly List<byte> _startOfPacketBytes = new List<byte>();

        public Protocol(IDecoder decode)
            : base(decode)
        {
            _startOfPacketBytes.Add(0x0A); // First byte of the first packet (PACK1)
            _startOfPacketBytes.Add(0x28); // First byte of the second packet (PACK2)
            _startOfPacketBytes.Add(0x46); // First byte of the third packet (PACK3)
            _startOfPacketBytes.Add(0x03); // First byte of the fourth packet (PACK4)
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var index = Util.FindGT(bot.Buffer, 128);
                while (index >= 0)
                {
                    var packetStartIndex = Util.FindInList(bot.Buffer, _startOfPacketBytes);
                    // A start found at or after the end index means no frame, and the bytes up to
                    // the end are dropped undecoded.
                    if (packetStartIndex >= 0 && packetStartIndex < index)
                    {
                        // The end byte is included: start 3 and end 9 give 7 bytes.
                        var packetSize = index - packetStartIndex + 1;
                        var value = new byte[packetSize];
                        Array.Copy(bot.Buffer, packetStartIndex, value, 0, packetSize);
                        if (value.Length > 2)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, value);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                        {
                            bot.ValidPacket = false;
                        }
                    }
                    // Keeps only the bytes after the end index; for example, length 20 with end 9
                    // leaves bytes 10 to 19.
                    var newLength = bot.Buffer.Length - index - 1;
                    var value2 = new byte[newLength];
                    Array.Copy(bot.Buffer, index + 1, value2, 0, newLength);
                    Array.Resize(ref bot.Buffer, newLength);
                    Array.Copy(value2, 0, bot.Buffer, 0, newLength);
                    index = Util.FindGT(bot.Buffer, 128);
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop and leaves the buffer as it was when the exception was
                // thrown.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.NAutronicNG08: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
            }
            return bot;
        }
    }
}
