/*
 * Splits the incoming byte stream on the 0x40 delimiter. Each run of bytes before a delimiter is a
 * candidate packet, and only runs of exactly 27 bytes are decoded, given team names and published
 * to subscribers.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Scoretec.Main
{
    /*------------------------------------------------------------------------
	    * Vendor:	 scoretec
	    * 
	    * Description:
	    * ------------
	    * Packet Wrapper.  
	    *----------------------------------------------------------------------*/

    public class ScoretecProtocol : ProtocolCommonDecoder
    {
        public ScoretecProtocol(IDecoder decoder) : base (decoder)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int s = Util.Find(bot.Buffer, 0x40);

                while (s >= 0)
                {
                    // The candidate is everything from the buffer start up to, but not including,
                    // the delimiter; a delimiter at index 27 gives a 27-byte packet.
                    byte[] p = new byte[s];
                    Array.Copy(bot.Buffer, 0, p, 0, s);

                    if (p.Length == 27)
                    {
                        bot.ValidPacket = true;
                        bot = Decode(bot, p);
                        bot = InsertSportTeamNames(bot, parms);
                        BotDecodedSubject.OnNext(bot);
                    }
                    else
                    {
                        bot.ValidPacket = false;
                    }

                    // Drops the candidate and its delimiter from the front of the buffer, so the
                    // next search starts on new data. Bytes after the last delimiter wait for the
                    // next call.
                    var l = bot.Buffer.Length - s - 1;
                    var n = new byte[l];
                    Array.Copy(bot.Buffer, s + 1, n, 0, l);
                    Array.Resize(ref bot.Buffer, l);
                    Array.Copy(n, 0, bot.Buffer, 0, l);

                    s = Util.Find(bot.Buffer, 0x40);
                }
            }

            catch (Exception e)
            {
                // An exception leaves the buffer as it stood at the failure point, and it is
                // counted and reported instead of thrown.
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.Scoretec_protocol{e}");
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }


}
