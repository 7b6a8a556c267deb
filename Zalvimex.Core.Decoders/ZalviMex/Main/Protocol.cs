/*
 * Splits the bot's receive buffer into frames ending in a line feed and decodes each frame that is
 * exactly 150 bytes long. A valid frame goes through Decode and then InsertSportTeamNames, and the
 * result is published on BotDecodedSubject. Any other frame length increments PacketErrors. Bytes
 * after the last line feed stay in bot.Buffer for the next call.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;
using Debug = Zalvimex.Core.Decoders.Utilities.Debug;

namespace Zalvimex.Core.Decoders.ZalviMex.Main
{
  public class Protocol : ProtocolCommonDecoder
  {
    public Protocol(IDecoder decode) : base(decode)
    {
    }
    
    public override Bot FramePackage(Bot bot, Parms parms)
    {
      try
      {
        var end = Util.Find(bot.Buffer, Util.LINE_FEED); //END OF FRAME PACKAGE!
        while (end >= 0)
        {
          // The frame copied here excludes the line feed itself.
          byte[] packet = new byte[end];
          System.Array.Copy(bot.Buffer, 0, packet, 0, end);
          // 150 is the frame length without the terminator; frames of any other length are dropped
          // and only counted.
          if (packet.Length == 150)
          {
            bot.ValidPacket = true;
            bot = Decode(bot, packet);
            bot = InsertSportTeamNames(bot, parms);
            BotDecodedSubject.OnNext(bot);
          }
          else
          {
            bot.PacketErrors++;
            bot.ValidPacket = false;
          }

          // Removes the frame and its line feed; for example, a 200-byte buffer with the line feed
          // at 150 leaves 49 bytes.
          int length = bot.Buffer.Length - end - 1;
          var leftover = new byte[length];
          System.Array.Copy(bot.Buffer, end + 1, leftover, 0, length);
          bot.Buffer = new byte[length];
          System.Array.Copy(leftover, 0, bot.Buffer, 0, length);
          end = Util.Find(bot.Buffer, Util.LINE_FEED);
        }
      }
      catch (System.Exception ex)
      {
        bot.PacketErrors++;
        Debug.Print("ZalvimexDecoders.sbdata_protocol: " + ex.Message + ex.StackTrace);
        OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, ex));
      }

      return bot;
    }
  }
}
