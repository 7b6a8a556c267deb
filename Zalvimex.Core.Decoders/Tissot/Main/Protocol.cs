namespace Zalvimex.Core.Decoders.Tissot.Main
{
    using System;
    using Zalvimex.Core.Decoders.Configuration;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    ///     Tissot Protocol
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
        /// <param name="bot">Tissot Bot.</param>
        /// <param name="parms">The parameters.</param>
        /// <returns>Bot with data</returns>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // The whole buffer is treated as one message, so its length decides how the
                // decoder reads it.
                bot.ValidPacket = true;
                bot = this.Decode(bot, bot.Buffer);
                bot = this.InsertSportTeamNames(bot, parms);
                this.BotDecodedSubject.OnNext(bot);

                // The buffer is reset only when decoding succeeds. After a failure it keeps its
                // bytes.
                bot.Buffer = new byte[0];
            }
            catch (Exception err)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.base_protocol: " + err.Message);
                this.OnProtocolPacketError.OnNext(new Error(this.GetType().Name, bot.Botnum, err));
            }

            return bot;
        }
    }
}
