/*
 * Frames the byte stream for main-format Varsity scoreboards. Each packet starts with its own
 * length and must give a checksum of 0xAA. It is decoded, given team names and published as it is
 * cut from the front of the bot's buffer.
 */
using System;
using Newtonsoft.Json;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;
using System.Reactive.Linq;

namespace Zalvimex.Core.Decoders.Varsity.Main
{
    public class Protocol : ProtocolAutoClock
    {
        public Protocol(IDecoder decoder) : base(decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                Bot = bot;
                var len = Bot.Buffer.Length;
                // At least three bytes are needed to try a packet, and shorter tails stay buffered
                // for the next call.
                while (len >= 3)
                {
                    var typ = Bot.Buffer[0]; // first byte of a packet
                    // A first byte from 3 to 19 is the packet length, so 0x05 takes five bytes. A
                    // buffer shorter than that waits for more data.
                    if (typ >= 3 && typ <= 19)
                    {
                        if (len < typ)
                        {
                            break; // get out for more data
                        }

                        var packet = new byte[typ];
                        Array.Copy(Bot.Buffer, 0, packet, 0, typ);
                        if (DecoderCommon.CheckSum(packet) == 0xAA)
                        {
                            Bot.ValidPacket = true;
                            Bot = Decode(Bot, packet);
                            Bot = InsertSportTeamNames(Bot, parms);
                            BotDecodedSubject.OnNext(Bot);
                        }
                        else
                        {
                            // Dropping one byte after a bad checksum or length lets framing
                            // resynchronise on the next byte.
                            typ = 1; // bad checksum
                        }
                    }
                    else
                    {
                        typ = 1; // bad typ
                    }
                    // The consumed bytes, either a whole packet or one bad byte, are removed by
                    // copying the rest into a new buffer.
                    len = Bot.Buffer.Length - typ;
                    if (len >= 0)
                    {
                        var tmp = new byte[len];
                        Array.Copy(Bot.Buffer, typ, tmp, 0, len);
                        Bot.Buffer = new byte[len];
                        Array.Copy(tmp, 0, Bot.Buffer, 0, len);
                        len = Bot.Buffer.Length;
                    }
                    else
                    {
                        len = 0;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception counts an error, logs it and publishes it, leaving the buffer as it
                // stood at that point.
                Bot.PacketErrors++;
                Debug.Print("PacketDecoders.Varsity_ProtocolClocklessMode: " + e.Message + e.StackTrace);
                OnProtocolPacketError.OnNext(
                    new Error(
                        GetType().Name,
                        Bot.Botnum,
                        e
                    ));
            }
            return Bot;
        }
    }
}
