/*
 * Frames Skorled packets from the byte stream. Each frame starts with byte 2, the byte two places
 * after the start gives the payload length, and the last byte is an XOR checksum. Valid frames are
 * decoded, given team names and published; bad checksums are counted across calls and reported
 * only after a run of ten. Incomplete frames stay in the buffer for the next call.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Skorled.Main
{
    /*------------------------------------------------------------------------
	* Vendor:	skorled
	* 
	* Description:
	* ------------
	* Packet Wrapper.  
	*----------------------------------------------------------------------*/

    public class SkorledProtocol : ProtocolCommonDecoder
    {
        private const int START_OF_PACKET_IDENTIFIER = 2;
        /// <summary>
        /// Kept across FramePackage calls and reset by any packet whose checksum matches.
        /// </summary>
        private int _consecutiveInvalidChecksum;
        private const int MAX_CONSECUTIVE_INVALIDCHECKSUMS = 10;            // supress errors before communicating.

        public SkorledProtocol(IDecoder decode) : base (decode)
        {
        }

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                int s = Util.Find(bot.Buffer, START_OF_PACKET_IDENTIFIER);
                while (s >= 0)
                {
                    if (bot.Buffer.Length > s + 2)
                    {
                        // Frame length is the length byte plus 4, so a length byte of 35 gives a
                        // 39-byte frame starting at s.
                        int dl = bot.Buffer[s + 2] + 4;
                        // True when the whole frame lies inside the buffer, that is dl is at most
                        // Buffer.Length - s. Otherwise the search stops and waits for more bytes.
                        if (dl < (bot.Buffer.Length - s + 1))
                        {
                            byte[] p = new byte[dl];
                            Array.Copy(bot.Buffer, s, p, 0, dl);
                            if (DecoderCommon.XORCheckSum(p, 0, dl - 1) == p[dl - 1])
                            {
                                bot.ValidPacket = true;
                                bot = Decode(bot, p);
                                bot = InsertSportTeamNames(bot, parms);
                                BotDecodedSubject.OnNext(bot);
                                _consecutiveInvalidChecksum = 0;
                            }
                            else
                            {
                                _consecutiveInvalidChecksum++;

                                // The test is equality, not >=, so the error is counted once at
                                // the tenth bad frame in a row. Further bad frames are not counted
                                // again until a good one resets the run.
                                if (_consecutiveInvalidChecksum == MAX_CONSECUTIVE_INVALIDCHECKSUMS)
                                {
                                    bot.PacketErrors++;
                                    bot.ValidPacket = false;
                                }
                            }

                            // Removes everything up to the frame's end, including any bytes before
                            // the start marker, whether or not the checksum matched.
                            var l = bot.Buffer.Length - (s + dl);
                            var n = new byte[l];
                            Array.Copy(bot.Buffer, s + dl, n, 0, l);
                            Array.Resize(ref bot.Buffer, l);
                            Array.Copy(n, 0, bot.Buffer, 0, l);
                            s = Util.Find(bot.Buffer, START_OF_PACKET_IDENTIFIER);
                        }
                        else
                        {
                            s = -1;
                        }
                    }
                    else
                    {
                        s = -1;
                    }
                }
            }
            catch (Exception e)
            {
                bot.PacketErrors++;
                Debug.Print($"PacketDecoders.Skorled_protocol: {e.Message}");
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }

            return bot;
        }
    }
}
