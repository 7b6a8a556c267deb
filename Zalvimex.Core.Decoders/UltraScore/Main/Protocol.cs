namespace Zalvimex.Core.Decoders.UltraScore.Main
{
    using System;
    using Configuration;
    using Zalvimex.Core.Decoders.Utilities;

    /// <summary>
    /// Frames UltraScore packets.
    /// </summary>
    public class Protocol : ProtocolCommonDecoder
    {
        /// <summary>
        /// This is the number of bytes around the payload that the length byte does not count.
        /// </summary>
        private const int HEADER_SIZE = 6;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Protocol" /> class.
        /// </summary>
        /// <param name="decode">external decoder implementation</param>
        public Protocol(IDecoder decode)
            : base(decode)
        {
        }

        /// <summary>
        /// Frame the package.
        /// </summary>
        /// <param name="bot">The bot holding the received buffer.</param>
        /// <param name="parms">The parameters.</param>
        /// <returns>Bot with data</returns>
        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                // The packet starts one byte before the FF FE marker. Find returning -1 gives -2,
                // which ends the loop.
                int index = Util.Find(bot.Buffer, 0xFF, 0xFE) - 1;
                while (index >= 0)
                {
                    // UltraScore Bug. Length defined lest the header
                    int packageLength = index + 4;
                    // If the length byte or the full packet has not arrived yet, the loop stops
                    // and the partial data stays buffered for the next call.
                    if (bot.Buffer.Length <= packageLength || bot.Buffer.Length < bot.Buffer[packageLength] + HEADER_SIZE)
                    {
                        break;
                    }
                    // The total packet size is the length byte plus 6. For example, a length byte
                    // of 20 gives 26 bytes.
                    var finalMsg = new byte[bot.Buffer[packageLength] + HEADER_SIZE];
                    Array.Copy(bot.Buffer, index, finalMsg, 0, bot.Buffer[packageLength] + HEADER_SIZE);
                    bot.ValidPacket = true;
                    bot = this.Decode(bot, finalMsg);
                    bot = this.InsertSportTeamNames(bot, parms);
                    this.BotDecodedSubject.OnNext(bot);
                    bot.Buffer = Util.RemoveFromStart(bot.Buffer, index + bot.Buffer[packageLength] + HEADER_SIZE);
                    index = Util.Find(bot.Buffer, 0xFF, 0xFE) - 1;
                }
            }
            catch (Exception err)
            {
                bot.PacketErrors++;
                Debug.Print("PacketDecoders.UltraScore_protocol: " + err.Message);
                this.OnProtocolPacketError.OnNext(new Error(this.GetType().Name, bot.Botnum, err));
            }

            return bot;
        }
    }
}
