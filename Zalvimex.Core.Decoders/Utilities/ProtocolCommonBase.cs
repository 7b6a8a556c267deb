namespace Zalvimex.Core.Decoders.Utilities
{
    using System;
    using System.Reactive.Subjects;

    using Zalvimex.Core.Decoders.Configuration;

    /// <summary>
    /// Protocol common base.
    /// </summary>
    public abstract class ProtocolCommonBase : IProtocol, IDisposable
    {
        #region Fields

        protected bool disposedValue;

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Zalvimex.Core.Decoders.Utilities.ProtocolCommonBase"/> class.
        /// </summary>
        protected ProtocolCommonBase()
        {
            this.BotDecodedSubject = new Subject<Bot>();
            this.OnProtocolPacketError = new Subject<Error>();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the bot decoded subject.
        /// </summary>
        /// <value>The bot decoded subject.</value>
        public ISubject<Bot> BotDecodedSubject { get; }

        /// <summary>
        /// Gets the on protocol packet error.
        /// </summary>
        /// <value>The on protocol packet error.</value>
        public ISubject<Error> OnProtocolPacketError { get; }

        #endregion Public properties

        #region Abstract methods
        /// <summary>
        /// Frames the package.
        /// </summary>
        /// <returns>The package.</returns>
        /// <param name="bot">Bot.</param>
        /// <param name="parms">Parms.</param>
        public abstract Bot FramePackage(Bot bot, Parms parms);

        #endregion

        #region Methods

        /// <summary>
        /// Insert Team sport names where they're missing in external data streams
        /// </summary>
        /// <param name="bot"></param>
        /// <param name="parms"></param>
        /// <returns></returns>
        public Bot InsertSportTeamNames(Bot bot, Parms parms)
        {
            // Without parms the bot is returned with no names inserted.
            if (parms != null)
            {
                bot = DecoderCommon.InsertSportTeamNames(bot, parms.VisitorTeamName, parms.HomeTeamName);
            }
            return bot;
        }

        /// <summary>
        /// Returns the bot unchanged when there is no decoder. Any exception from the decode step
        /// is swallowed here: it is counted on the bot and published as an error event, and the
        /// caller still gets a bot back.
        /// </summary>
        protected Bot Decode<T>(Bot bot, T decoder, Func<Bot, Bot> decodeFunction)
        {
            try
            {
                if (decoder == null)
                {
                    return bot;
                }
                // If this call throws, the bot passed in is kept, so nothing from the failed step
                // is assigned back.
                bot = decodeFunction(bot);
                var sport = bot.Sport;
                // Only sport records are stamped. The device number becomes six uppercase hex
                // digits (255 gives "0000FF"), and the stamp uses UTC.
                if (sport != null)
                {
                    sport.BotNumberHex = bot.Botnum.ToString("X6");
                    sport.TimeStamp = HexDateTime12.DateTimeToHex(DateTime.UtcNow);
                }
            }
            catch (Exception ex)
            {
                // The error counter goes up once per failed decode step.
                bot.ProtocolErrors++;
                this.OnProtocolPacketError.OnNext(
                    new Error($"{decoder} - SbCode: {bot.VendorSport}", bot.Botnum, ex));
            }
            return bot;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
