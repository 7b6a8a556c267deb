using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Nautronic.Main
{
    using System;

    public class Protocol : ProtocolCommonDecoder
    {
        /// <summary>
        /// Constructor
        /// Copies reference to broadcaster Subject
        /// </summary>
        /// <param name="decode"></param>
        public Protocol(IDecoder decode) : base(decode)
        {
        }

        /// <summary>
        /// Frames and decodes the packets found in the buffer.
        /// </summary>
        /// <param name="bot">Input Bot object with buffer deque</param>
        /// <returns>Packets decoded from the buffer</returns>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            int index = -1, pivotIndex = -1;
            try
            {
                // Packets are framed between consecutive 0xFF 0x71 markers; the packet itself
                // starts one byte before the marker.
                index = Util.Find(bot.Buffer, 0xff, 0x71);
                pivotIndex = Util.FindOffset(bot.Buffer, 0xff, 0x71, index + 1);

                // A marker at index zero has no preceding start byte, so framing waits until the
                // marker is at index one or later.
                while (index > 0 && pivotIndex > index)
                {
                    // Both ends shift back by one, so the length is simply pivotIndex - index,
                    // e.g. markers at 5 and 30 give a 25 byte packet.
                    var length = pivotIndex - 1 - (index - 1); // Calculates whole packet length.
                    if (bot.Buffer.Length >= length)
                    {
                        var packet = new byte[length];
                        Array.Copy(bot.Buffer, index - 1, packet, 0, length);
                        // The third byte holds the length less four, e.g. 0x15 for a 25 byte
                        // packet, and the fifth byte must be 0x80 for the packet to be decoded.
                        if (packet.Length == packet[2] + 4 && packet.Length >= 5 && packet[4] == 0x80)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, packet);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                        {
                            // A packet that fails the check is still cut from the buffer below, so
                            // it is dropped rather than retried.
                            bot.ValidPacket = false;
                        }

                        // After decoding packet, we cut it out of buffer and repeat process.
                        var endOfBuffer = bot.Buffer.Length - length - (index - 1);
                        var tmp = new byte[endOfBuffer];
                        Array.Copy(bot.Buffer, ((index - 1) + length), tmp, 0, endOfBuffer);
                        Array.Resize(ref bot.Buffer, endOfBuffer); // New buffer size
                        Array.Copy(tmp, 0, bot.Buffer, 0, endOfBuffer); // Repeat process
                        index = Util.Find(bot.Buffer, 0xff, 0x71);
                        pivotIndex = Util.FindOffset(bot.Buffer, 0xff, 0x71, index + 1);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops framing for this call; the packet being framed is cut from
                // the buffer, so the next call resumes with the packet after it.
                if (index > 0 && pivotIndex > index && pivotIndex <= bot.Buffer.Length)
                {
                    var rest = new byte[bot.Buffer.Length - (pivotIndex - 1)];
                    Array.Copy(bot.Buffer, pivotIndex - 1, rest, 0, rest.Length);
                    bot.Buffer = rest;
                }
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.NautronicNG22Protocol Error: {e.Message}");
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name, bot.Botnum, e));
            }

            return bot;
        }
    }
}
