/*
 * Cuts framed packets out of the bot's byte buffer, checks each one and passes good ones to the
 * inherited Decode and InsertSportTeamNames before publishing the bot on BotDecodedSubject. A
 * frame starts at byte 0xf6, and the next byte holds the frame length minus one. Consumed bytes
 * and anything before the header are removed from Bot.Buffer, and a partial frame is left for the
 * next call. Any exception adds a packet error and is published on OnProtocolPacketError.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Varsity.Gen2
{
    // Most of the Serial Protocol Logic is inherited.
    // Override anything that varies with the data source here
    public class Protocol : ProtocolAutoClock
    {
        public Protocol(IDecoder decode) : base(decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                Bot = bot;
                int select = Util.Find(Bot.Buffer, 0xf6); //location of HEADER
                while (select >= 0)
                {
                    if (Bot.Buffer.Length > select + 1)
                    {
                        // For a header at index 3 with a length byte of 10, packetLength is 11,
                        // and the buffer must hold at least 14 bytes before bytes 3 to 13 are
                        // copied.
                        int packetLength = Bot.Buffer[select + 1]; // packet.length = offset 1
                        packetLength += 1;//+1 byte for header
                        if (Bot.Buffer.Length >= select + packetLength)
                        {
                            var packet = new byte[packetLength];
                            Array.Copy(Bot.Buffer, select, packet, 0, packetLength);
                            // A frame is accepted only when CheckSum over it yields 0xa0.
                            int key = DecoderCommon.CheckSum(packet, 0, 0);
                            if (key == 0xa0)
                            {
                                Bot.ValidPacket = true;
                                Bot = Decode(Bot, packet); // Decode Layout
                                Bot = InsertSportTeamNames(Bot, parms);                              
                                BotDecodedSubject.OnNext(Bot);
                            }
                            else
                            {
                                Debug.Print("Parity Error");
                                // This stops decoding of this frame, but the removal below still
                                // runs with select at -1.
                                select = -1;
                            }
                            // Remove from buffer
                            int packetCount = select + packetLength; // BufferLength
                            // A zero count would remove nothing, and the next search would find
                            // the same header again, so two bytes are dropped instead.
                            packetCount = packetCount == 0 ? 2 : packetCount; // Hot fix for 0 packet count bug.
                                                                            // remove the checksum and re-add it, but drop anything before it
                            int buffSize = Bot.Buffer.Length - packetCount; // Buffer Length
                            var buff = new byte[buffSize];
                            Array.Copy(Bot.Buffer, packetCount, buff, 0, buffSize);
                            Bot.Buffer = new byte[buffSize];
                            Array.Copy(buff, 0, Bot.Buffer, 0, buffSize);
                            // Search for next packet
                            select = Util.Find(Bot.Buffer, 0xf6); // location of HEADER   
                        }
                        else
                        {
                            select = -1;
                        }
                    }
                    else
                    {
                        select = -1;
                    }

                }
            }
            catch (Exception ex)
            {
                Bot.PacketErrors += 1;
                Debug.Print("PacketDecoders.Varsity_Gen2_ProtocolClocklessMode: " + ex.Message + ex.StackTrace);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", Bot.Botnum, ex));
            }
            return Bot;
        }
    }
}
