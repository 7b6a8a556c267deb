/*
 * Frames the Bertelle byte stream on colons. Each packet runs from one colon up to the next and
 * ends in an XOR checksum byte, and it is decoded and published only when that checksum matches.
 * Failed checksums are counted across calls on the instance, and the bot is flagged after a run of
 * them. The closing colon of one packet is kept as the opening colon of the next, so consecutive
 * frames share a delimiter.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Bertelle.Main
{
    /// <summary>
    /// Bertell BD250 - Basketball.
    /// </summary>
    public class BertelleProtocol : ProtocolCommonDecoder
        {
        /// <summary>
        /// Persists between FramePackage calls and is reset by any packet whose checksum matches.
        /// </summary>
        private int _consecutiveInvalidChecksum;
        private const int MAX_CONSECUTIVE_INVALIDCHECKSUMS = 10;

        public BertelleProtocol(IDecoder decoder) : base(decoder) { }
            /// <summary>
        /// Pick the scoreboard data out of the receive stream.
        /// </summary>
        /// <param name="bot"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
            public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
                {
		        // Score packets not yet found.
		        var etx = Util.Find(bot.Buffer, DecoderCommon.COLON);
		        var stx = Util.FindOffset(bot.Buffer, DecoderCommon.COLON , etx + 1);

               	while (etx >= 0 && stx > etx)
                {
                    // The length includes the opening colon and the checksum byte but not the
                    // closing colon.
                    var cbBuffer = stx - etx;
                    if (bot.Buffer.Length >= cbBuffer)
                    {
                        var subbuffer = new byte[cbBuffer];
                        Array.Copy(bot.Buffer, etx, subbuffer, 0, cbBuffer);

                        // The checksum that DecoderCommon.XORCheckSum computes with arguments 0
                        // and cbBuffer - 1 must equal the frame's last byte.
                        if ( DecoderCommon.XORCheckSum(subbuffer, 0, cbBuffer - 1) == subbuffer[cbBuffer - 1] )
                        {
                        bot.ValidPacket = true;

                        bot = Decode(bot, subbuffer);
                        bot = InsertSportTeamNames(bot, parms);

                        BotDecodedSubject.OnNext(bot);
                            _consecutiveInvalidChecksum = 0;                 
                        }
                        else
                        {
                            // Only the tenth consecutive failure sets the error flags. Later
                            // failures in the same run go past the limit without matching it
                            // again.
                            _consecutiveInvalidChecksum++;

                            // can't process anymore packets
                            if (_consecutiveInvalidChecksum == MAX_CONSECUTIVE_INVALIDCHECKSUMS)
                {
                                bot.PacketErrors++;
                                bot.ValidPacket = false;
                            }
                        }

                        // remove bytes from the buffer that has been read
                        var buflen = bot.Buffer.Length - cbBuffer - etx;
                        // Colons at 2 and 20 give cbBuffer 18 and buflen Length - 20, so the new
                        // buffer starts at the second colon.
                        var alteredbuffer = new byte[buflen];
                        Array.Copy(bot.Buffer, (etx + cbBuffer), alteredbuffer, 0, buflen);
                        Array.Resize(ref bot.Buffer, buflen);
                        Array.Copy(alteredbuffer, 0, bot.Buffer, 0, buflen);
                        etx = Util.Find(bot.Buffer, DecoderCommon.COLON);
                        stx = Util.FindOffset(bot.Buffer, DecoderCommon.COLON, etx + 1);
                    }
                }
            }
            catch (Exception e)
                {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.BertelleProtocoll: " + e.Message);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, e));
            }
            return bot;
            }
        }
    }
