using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.HarrisTime.Main
{
	public class HarrisTimeProtocol : ProtocolCommonDecoder
	{
		public HarrisTimeProtocol(IDecoder decoder) : base(decoder) { }

		/// <summary>
		/// Frames run from the ':' host mark to the LF and must hold at least 74 bytes, because the
		/// checksum step writes bytes 70 to 73.
		/// </summary>
		public override Bot FramePackage(Bot bot, Parms parms)
		{
			// Standard Harris Time 73 Character ASCII
			// 70 character + 1 LF + 1 CR + HOST checksum(:)
			try
			{
				var lf_pos = Util.Find(bot.Buffer, 10);
				while (lf_pos >= 0)
				{
					// Check if we have a ':' with in the buffer
					var checksum_host_pos = Util.Find(bot.Buffer, 58);
					// If no ':' comes before the first LF, the bytes up to that LF are a partial
					// frame and are dropped.
					if (checksum_host_pos >= 0 && checksum_host_pos < lf_pos)
					{
						// Extract the Harris Time portion of the packet
						var length = lf_pos - checksum_host_pos + 1;
						var packet = new byte[length];
						Array.Copy(bot.Buffer, checksum_host_pos, packet, 0, length);

						// Bcd the checksum digits
						if (length >= 74)
							packet = GenerateChecksumDigits(packet);

						// validate the packet
						if (length >= 74 && DecoderCommon.CheckSum2(packet, 0, length) == 0)
						{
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
						var buff_length = bot.Buffer.Length - lf_pos - 1;
						var buff = new byte[buff_length];
						Array.Copy(bot.Buffer, lf_pos + 1, buff, 0, buff_length);
						bot.Buffer = new byte[buff_length];
						Array.Copy(buff, 0, bot.Buffer, 0, buff_length);
						lf_pos = Util.Find(bot.Buffer, 10); // look for more LF
					}
					else
					{
						var rest = new byte[bot.Buffer.Length - lf_pos - 1];
						Array.Copy(bot.Buffer, lf_pos + 1, rest, 0, rest.Length);
						bot.Buffer = rest;
						lf_pos = Util.Find(bot.Buffer, 10); // look for more LF
					}
				}
			}
			catch (Exception exc)
			{
				// Any exception counts as one packet error and ends this pass.
				bot.PacketErrors++;
				Debug.Print("PacketDecoders.HarrisTimeProtocol" + exc);
				OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, exc));
			}

			return bot;
		}

		private byte[] GenerateChecksumDigits(byte[] packet)
		{
			var check_sum = 0;

			for (var x = 0; x < 70; x++)
			{
				check_sum = check_sum + packet[x];
			}

			// Two's complement of the byte sum, e.g. a sum of 200 gives 56, which is 3 and 8 as
			// high and low nibbles.
			check_sum = ((255 - (check_sum & 0xFF)) + 1) & 0xFF; // 2's comp

			var check_sum1 = check_sum / 16;
			var check_sum0 = check_sum % 16;

			packet[70] = Convert.ToByte(Math.Abs(check_sum1));
			packet[71] = Convert.ToByte(Math.Abs(check_sum0));
			packet[72] = 13;
			packet[73] = 10;

			return packet;
		}
	}
}
