namespace Zalvimex.Core.Decoders.Trackman.Main
{
	using System;
	using Zalvimex.Core.Decoders.Configuration;
	using Zalvimex.Core.Decoders.Utilities;

	/// <summary>
	///     Trackman Protocol
	/// </summary>
	public class Protocol : ProtocolCommonDecoder
	{
		/// <summary>
		///     Initializes a new instance of the <see cref="Protocol" /> class.
		/// </summary>
		/// <param name="decode">external decoder implementation</param>
		public Protocol(IDecoder decode)
			: base(decode)
		{
		}

		/// <summary>
		///     Frames the package.
		/// </summary>
		/// <param name="bot">Trackman Bot.</param>
		/// <param name="parms">The parameters.</param>
		/// <returns>Bot with data</returns>
		public override Bot FramePackage(Bot bot, Parms parms)
		{
			try
			{
				// There is no framing here. The whole buffer is handed to the decoder as one
				// message.
				bot.ValidPacket = true;
				bot = this.Decode(bot, bot.Buffer);
				bot = InsertSportTeamNames(bot, parms);
				this.BotDecodedSubject.OnNext(bot);

				// The buffer is cleared only after a successful decode. If an exception occurs,
				// its contents remain.
				bot.Buffer = new byte[0];
			}
			catch (Exception err)
			{
				bot.PacketErrors++;
				Debug.Print("PacketDecoders.tissot_protocol: " + err.Message);
				this.OnProtocolPacketError.OnNext(new Error(this.GetType().Name, bot.Botnum, err));
			}

			return bot;
		}
	}
}
