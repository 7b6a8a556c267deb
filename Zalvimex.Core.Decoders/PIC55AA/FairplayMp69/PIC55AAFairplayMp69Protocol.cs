/*
 * Frames Fairplay MP69 traffic with the shared 0x55 0xAA scanner using code byte 186. For each
 * packet that passes the checksum, the callback copies exactly L payload bytes from packet index
 * 8, decodes them, adds team names and publishes the result.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;
using Zalvimex.Core.Decoders.PIC55AA.Main;

namespace Zalvimex.Core.Decoders.PIC55AA.FairplayMp69
{
    public class PIC55AAFairplayMp69Protocol : PIC55AAProtocol
    {
        public PIC55AAFairplayMp69Protocol(IDecoder decoder) : base(decoder, 186) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            return FramePackage(bot, parms, FrameFairplayMp69Package);
        }

        private Bot FrameFairplayMp69Package(Bot bot, Parms parms, byte[] packet, int L)
        {
            var pkt = new byte[L];
            Array.Copy(packet, 8, pkt, 0, L);
            bot = Decode(bot, pkt);
            bot = InsertSportTeamNames(bot, parms);
            BotDecodedSubject.OnNext(bot);

            return bot;
        }
    }
}
