using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.HamiltonDigital.Main
{
	public class HamiltonDigitalProtocol : ProtocolCommonDecoder
	{
		public HamiltonDigitalProtocol(IDecoder decoder) : base(decoder) { }

		/// <summary>
		/// Frames are LF-terminated with no checksum; the first byte must be one of the known
		/// header codes.
		/// </summary>
		public override Bot FramePackage(Bot bot, Parms parms)
		{
			try
			{
				var i = Util.Find(bot.Buffer, 0x0A); // DEC 10 start looking for a LF from the beginning
				while (i >= 0)
				{
					// extract the bytes up to the LF from the buffer
					var length = i;
					var packet = new byte[length];
					Array.Copy(bot.Buffer, 0, packet, 0, length);

					// An empty frame, i.e. two LFs in a row, counts as an error rather than being
					// decoded.
					if (length > 0 && HockeyDecoder.Codes.Contains(packet[0]))
					{
						// got a header
						bot.ValidPacket = true;

						bot = Decode(bot, packet);
						// Used for Hockey sports
						bot = InsertSportTeamNames(bot, parms);
						BotDecodedSubject.OnNext(bot);
					}
					else
					{
						bot.PacketErrors++;
						bot.ValidPacket = false;
					}

					// strip off the used up data, to get ready for the next one
					var buff_length = bot.Buffer.Length - i - 1;
					var buff = new byte[buff_length];
					Array.Copy(bot.Buffer,  (i + 1), buff, 0, buff_length);
					Array.Resize(ref bot.Buffer, buff_length);
					Array.Copy(buff, 0, bot.Buffer, 0, buff_length);
					i = Util.Find(bot.Buffer, 0x0A); // look for more
				}
			}
			catch (Exception exc)
			{
				bot.PacketErrors++;
				Debug.Print("PacketDecoders.hamilton_digital_protocol: " + exc.Message);
				OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, exc));
			}

			return bot;
		}
    }
}
