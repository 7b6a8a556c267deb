/*
 * Frames Fairplay MP70 traffic with the shared 0x55 0xAA scanner using code byte 191, then decodes
 * and publishes the payload that starts at packet index 8.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;
using Zalvimex.Core.Decoders.PIC55AA.Main;

namespace Zalvimex.Core.Decoders.PIC55AA.FairplayMp70
{
    public class  PIC55AAFairplayMp70Protocol : PIC55AAProtocol
    {
        public PIC55AAFairplayMp70Protocol(IDecoder decoder) : base(decoder, 191) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            return FramePackage(bot, parms, FrameFairplayPackage);
        }

        private Bot FrameFairplayPackage(Bot bot, Parms parms, byte[] packet, int L)
        {
            // With no decoder the bot comes back unchanged and nothing is published, even though
            // the base has already set ValidPacket to true.
            if (Decoder == null) return bot;
            // Only the first L slots receive payload bytes, so the nine extra ones stay zero.
            var pkt = new byte[L + 9];
            Array.Copy(packet, 8, pkt, 0, L);
            bot = Decode(bot, pkt);
            bot = InsertSportTeamNames(bot, parms);
            BotDecodedSubject.OnNext(bot);
            return bot;
        }
    }
}
