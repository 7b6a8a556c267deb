/*
 * Registers the FarmTek timing decoder and frames its byte stream. The factory builds a new
 * FarmTekProtocol around a new TimingDecoder on each call. FramePackage splits bot.Buffer at each
 * 0x0d byte. Frames of exactly 7 bytes go through Decode, InsertSportTeamNames and
 * BotDecodedSubject in that order, and an unterminated tail stays buffered for the next call.
 */
using System;
using System.Collections.Generic;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.FarmTek.Main;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders.FarmTek
{
    internal static class FarmTekMapRegistrations
    {
        internal static readonly Dictionary<VendorSport, Func<IProtocol>> VendorCodes =
            new Dictionary<VendorSport, Func<IProtocol>>
            {
                { VendorSport.Farmtek_Timing ,() => new FarmTekProtocol(new TimingDecoder()) }
            };
    }
}

namespace Zalvimex.Core.Decoders.FarmTek.Main
{
    public class FarmTekProtocol : ProtocolCommonDecoder
    {
        public FarmTekProtocol(IDecoder decoder) : base(decoder)
        {
        }

        /// <summary>
        /// Scan array and create packages
        /// </summary>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int index = Util.Find(bot.Buffer, 0x0d);

                while (index >= 0)
                {
                    // The frame is the bytes before the 0x0d, with the 0x0d excluded; an index of
                    // 0 gives an empty frame, which is counted as an error.
                    var package = new byte[index];
                    Array.Copy(bot.Buffer, 0, package, 0, index);

                    // FarmTek timing packets have a fixed length of 7 characters before the CR
                    if (package.Length == 7)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, package);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.PacketErrors++;
                        bot.ValidPacket = false;
                    }

                    // Drop the frame and its 0x0d by moving the tail to the front. For the 10-byte
                    // buffer "1234567", 0x0d, "12", index is 7, len is 10 - 7 - 1 = 2, and the
                    // buffer becomes "12".
                    int len = bot.Buffer.Length - index - 1;
                    var buffer = new byte[len];
                    Array.Copy(bot.Buffer, index + 1, buffer, 0, len);
                    Array.Resize(ref bot.Buffer, len);
                    Array.Copy(buffer, 0, bot.Buffer, 0, len);

                    index = Util.Find(bot.Buffer, 0x0d);
                }

            }
            catch (Exception ex)
            {
                // Frames handled earlier in this call are already removed. A frame whose
                // processing threw is still at the front of the buffer and is framed again on the
                // next call.
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.FarmTek_protocol: " + ex.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name, bot.Botnum, ex));
            }

            return bot;
        }
    }
}
