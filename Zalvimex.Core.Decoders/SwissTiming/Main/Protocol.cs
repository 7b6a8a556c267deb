using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.SwissTiming.Main
{
    public class Protocol : ProtocolCommonDecoder
    {
        public Protocol(IDecoder decode) : base(decode)
        {
        }

        #region Design

        #region ProtocolDecoder implementation

        /// <summary>
        ///     The Swiss Timing protocol buffer framing algorithm
        /// </summary>
        /// <remarks>
        ///     Packets for each protocol have different framing requirements.
        ///     Swiss Timing has a framing protocol as follows:
        ///     Each packet begins with a <see cref="Utilities.Constants.STX" /> byte code and ends with a
        ///     <see cref="Utilities.Constants.ETX" /> byte code
        /// </remarks>
        /// <param name="bot">
        ///     The <see cref="Configuration.Bot" /> being passed between async processes handled by the protocol
        ///     parent class
        /// </param>
        /// <returns>
        ///     The <see cref="Configuration.Bot" /> being passed between async processes handled by the protocol
        ///     parent class
        /// </returns>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // Bytes before the first ETX are scanned for one frame; each pass consumes through
                // that ETX, so a trailing partial frame stays in the buffer for the next call.
                var etxIndex = Util.Find(bot.Buffer, 0x03);

                while (etxIndex >= 0)
                {
                    // STX is searched from the buffer start each pass, so only an STX that
                    // precedes the current ETX yields a packet; an ETX with no earlier STX is
                    // discarded as noise.
                    var stxIndex = Util.Find(bot.Buffer, 0x02);
                    if ((stxIndex >= 0) && stxIndex < etxIndex)
                    {
                        var packet = new byte[etxIndex - stxIndex + 1];
                        Array.Copy(bot.Buffer, stxIndex, packet, 0, packet.Length);

                        // The second byte is the packet type; only types in the range 'C' to 'T'
                        // are decoded, anything else just clears ValidPacket.
                        if (packet[0] == 0x02 && packet[1] >= 0x43 && packet[1] <= 0x54)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, packet);
                            // Team names are applied after every decode, so configured names are
                            // reapplied whatever the packet type.
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                        {
                            bot.ValidPacket = false;
                        }
                    }

                    // Everything up to and including the ETX is dropped even when no packet was
                    // decoded, so the loop always shrinks the buffer and terminates.
                    var trimLen = bot.Buffer.Length - etxIndex - 1;
                    var buffer = new byte[trimLen];
                    Array.Copy(bot.Buffer, etxIndex + 1, buffer, 0, trimLen);
                    bot.Buffer = new byte[trimLen];
                    Array.Copy(buffer, 0, bot.Buffer, 0, trimLen);

                    etxIndex = Util.Find(bot.Buffer, 0x03);
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.swiss_timing_protocol: {e.Message}");
                OnProtocolPacketError.OnNext(new Configuration.Error(GetType().Name, bot.Botnum, e));
            }

            return bot;
        }

        #endregion

        #endregion
    }
}
