/*
 * Frames Nevco traffic with the shared 0x55 0xAA scanner using code byte 183. Unlike the other
 * PIC55AA vendors here, the callback passes L + 3 bytes from packet index 6 through the packet's
 * last byte. The decoder's second byte is therefore always the 0x01 the base checked.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;
using Zalvimex.Core.Decoders.PIC55AA.Main;

namespace Zalvimex.Core.Decoders.PIC55AA.Nevco
{
    public class PIC55AANevcoProtocol : PIC55AAProtocol
    {
        public PIC55AANevcoProtocol(IDecoder decoder) : base(decoder, 183) { }


        public override Bot FramePackage(Bot bot, Parms parms)
        {
            return FramePackage(bot, parms, FrameNevcoPackage);
        }

        private Bot FrameNevcoPackage(Bot bot, Parms parms, byte[] packet, int L)
        {
            var pkt = new byte[L + 3];
            Array.Copy(packet, 6, pkt, 0, L + 3);
            bot = Decode(bot, pkt);
            bot = InsertSportTeamNames(bot, parms);
            BotDecodedSubject.OnNext(bot);

            return bot;
        }
    }
}
