/*
 * Pushes clock updates from an auto-clock capable decoder into the current bot and republishes
 * that bot, on top of the packet decoding of the base class.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders
{
    public abstract class ProtocolAutoClock : ProtocolCommonDecoder
    {

        protected IDisposable ClockChangedSubscription;
        protected Bot Bot { get; set; }
        
        #region construction

        /// <summary>
        /// Create protocol with Autoclock
        /// </summary>
        /// <param name="decode">Main decode</param>
        protected ProtocolAutoClock(IDecoder decode)
            : base(decode)
        {
            // The base constructor has already assigned Decoder, so this check sees the decoder
            // passed in; other decoders get no subscription.
            if (Decoder is IDecoderAutoClock)
            {
                var decoderAutoClock = Decoder as IDecoderAutoClock;
                ClockChangedSubscription = decoderAutoClock.ClockChangedSubject.Subscribe(SetClock);
            }
        }

        #endregion

        #region disposal

        protected override void Dispose(bool disposing)
        {
            if (ClockChangedSubscription != null)
                ClockChangedSubscription.Dispose();
            base.Dispose(disposing);
        }

        #endregion
        
        #region private 
        
        private void SetClock(Sport sport)
        {
            // Updates are dropped until a bot that already has a sport is present.
            if (Bot?.Sport == null) return;

            Bot.Sport = sport;
            // Republishing lets subscribers see the new clock without waiting for a new packet.
            BotDecodedSubject.OnNext(Bot);
        }
        
        #endregion
    }
}
