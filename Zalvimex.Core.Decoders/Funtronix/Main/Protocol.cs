using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Funtronix.Main
{
	public class Protocol : ProtocolCommonDecoder
	{
		public Protocol(IDecoder decode) : base(decode) { }

		/// <summary>
		/// Frames are fixed at 16 bytes, start with a byte having its high bit set, and must have
		/// that bit clear in the other 15.
		/// </summary>
		public override Bot FramePackage(Bot bot, Parms parms)
		{
			try
			{
				// Fewer than 16 buffered bytes cannot hold a frame, so framing waits for more
				// data.
				while (bot.Buffer.Length >= 16)
				{
					// Iterate through the buffer that contains assumed packet data
					var index = Util.Find(bot.Buffer, 0x80, true); // HAX munch the 1st byte and look for the 2nd
					// A start byte too close to the end leaves the buffer intact, so the partial
					// frame completes on a later call.
					if (index < 0 || ((bot.Buffer.Length - index) < 16))
					{
						break;
					}

					var packet = new byte[16];
					Array.Copy(bot.Buffer, index, packet, 0, 16);
					var sum = false;

					for (var x = 1; x < 16; x++)
					{
						if ((packet[x] & 0x80) != 0)
						{
							sum = true;
						}
					}

					if (sum == false)
					{
						// got a good packet
						bot.ValidPacket = true;
						bot = Decode(bot, packet);
						bot = InsertSportTeamNames(bot, parms); // Used for Hockey sports
						BotDecodedSubject.OnNext(bot);
					} else
					{
						bot.PacketErrors++;
						bot.ValidPacket = false;
					}

					// strip off the used up data, to get ready for the next one
					var buff_length = bot.Buffer.Length - 16 - index;
					var buff = new byte[buff_length];
					Array.Copy(bot.Buffer, ( index + 16 ), buff, 0, buff_length);
					Array.Resize(ref bot.Buffer, buff_length);
					Array.Copy(buff, 0, bot.Buffer, 0, buff_length);
				}
			}
			catch (Exception exc)
			{
				bot.PacketErrors++;
				Debug.Print("PacketDecoders.funtronix_protocol: " + exc.Message);
				OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, exc));
			}

			return bot;
		}
	}
}
