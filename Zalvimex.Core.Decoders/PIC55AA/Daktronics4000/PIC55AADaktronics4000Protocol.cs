/*
 * Frames Daktronics 4000 traffic through the base class scanner with code byte 189. Its callback
 * copies the L payload bytes from packet index 8, decodes them, inserts team names and publishes
 * the result.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using System;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;
using Zalvimex.Core.Decoders.PIC55AA.Main;

namespace Zalvimex.Core.Decoders.PIC55AA.Daktronics4000
{
    public class PIC55AADaktronics4000Protocol : PIC55AAProtocol
    {
        public PIC55AADaktronics4000Protocol(IDecoder decoder) : base (decoder, 189) { }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            return FramePackage(bot, parms, FrameDaktronics4000Package);
        }

        private Bot FrameDaktronics4000Package(Bot bot, Parms parms, byte[] packet, int L)
        {
            // Only the first L slots are filled, so the nine extra ones stay zero.
            var pkt = new byte[L + 9];
            System.Array.Copy(packet, 8, pkt, 0, L);
            bot = Decode(bot, pkt);
            bot = InsertSportTeamNames(bot, parms);
            BotDecodedSubject.OnNext(bot);

            return bot;
        }
    }
}
