/*
 * Splits a bot's receive buffer into packets bounded by STX and ETX, hands each well-formed packet
 * to the sport decoder and publishes the result. Bytes after the last ETX stay in the buffer for
 * the next call, so a packet split across reads is completed later.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Fairplay.Proline
{
	public class Protocol : ProtocolCommonDecoder
    {
		public Protocol(IDecoder decode) : base(decode){ }
		
	    public override Bot FramePackage(Bot bot, Parms parms)
	    {
		    try
		    {
			    int etxPos = Util.Find(bot.Buffer, myconsts.ETX);
			    while (etxPos >= 0)
			    {
				    int stxPos = Util.Find(bot.Buffer, myconsts.STX);
				    if (stxPos >= 0 && stxPos < etxPos)
				    {
					    // The frame includes both markers; for example, STX at 4 and ETX at 24
					    // give a 25-byte packet.
					    int len = etxPos - stxPos + 1;
					    var packet = new byte[len];
					    System.Array.Copy(bot.Buffer, stxPos, packet, 0, len);
					    
					    // Byte 1 must be in 65 to 90 inclusive, and the decoders switch on this
					    // same byte.
					    if (packet[0] == myconsts.STX && 65 <= packet[1] && packet[1] <= 90)
					    {
							 bot.ValidPacket = true;
						     bot = Decode(bot, packet);
						     // Team names are inserted into the decoded bot before it is published
						     // to subscribers.
						     bot = InsertSportTeamNames(bot, parms);
						     BotDecodedSubject.OnNext(bot);
						     
					    }
					    else
					    {
						     bot.PacketErrors++;
						     bot.ValidPacket = false;
					    }
				    }

				    // Everything through the ETX is dropped whether or not a packet was decoded.
				    // An ETX with no STX before it therefore discards the bytes ahead of it
				    // without counting an error.
				    int size = bot.Buffer.Length - etxPos - 1;
				    var tempBuffer = new byte[size];
				    System.Array.Copy(bot.Buffer, etxPos + 1, tempBuffer, 0, size);
				    bot.Buffer = new byte[size];
				    System.Array.Copy(tempBuffer, 0, bot.Buffer, 0, size);
				    etxPos = Util.Find(bot.Buffer, myconsts.ETX);
			    }
		    }
		    catch (System.Exception ex)
		    {
			    bot.PacketErrors++;
			    Debug.Print(
				    $"PacketDecoders.{@"fairplay_proline_protocol"}: {ex.Message + ex.StackTrace}");
			    // An exception ends the loop for this call, and the buffer keeps whatever had not
			    // yet been trimmed.
			    OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
		    }

		    return bot;
	    }
    }

}
