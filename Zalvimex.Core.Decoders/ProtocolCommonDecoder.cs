/*
 * Turns raw packets into a bot's sport state through an injected decoder and, for decoders that
 * report an autodetected code, copies that code onto the bot. Decode first makes sure the code
 * subscription exists, then hands the bot to the base class's generic decode with a callback that
 * does the packet decoding. Disposal releases the decoder and the subscription.
 */
using System;
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using Zalvimex.Core.Entities;

namespace Zalvimex.Core.Decoders
{    
    public abstract class ProtocolCommonDecoder : ProtocolCommonBase
    {
        protected IDecoder Decoder;
        protected readonly bool                   IsAutodetect;
        protected          IDisposable            AutodetectCodeSubscription;

        protected ProtocolCommonDecoder(IDecoder decode)
        {
            Decoder      = decode;
            IsAutodetect = decode is IAutodetectDecoder;
        }

        protected Bot Decode(Bot bot, byte[] packet)
        {
            SetAutodetectCode(bot);
            
            bot = Decode<IDecoder>(bot, Decoder, b =>
            {
                b.Sport=Decoder.Decode(packet);
                // Clock statuses are emulated only when the decoder produced a sport; a null
                // result leaves Sport null.
                b.Sport?.EmulateClockStatuses();

                return b;
            });
            return bot;
        }
        
        /// <summary>
        /// Set AutoDetectCode (on side bot)
        /// </summary>
        private void SetAutodetectCode(Bot bot)
        {
            if (IsAutodetect)
            {
                // The subscription is made once, so codes are always written to the bot passed on
                // the first Decode call.
                if (AutodetectCodeSubscription == null)
                {
                    AutodetectCodeSubscription = ((IAutodetectDecoder)Decoder).AutodetectCode.Subscribe(
                        code =>
                        {
                            // Errors from the setter are printed instead of thrown, keeping them
                            // out of the observable's callback.
                            try
                            {
                                bot.AutoDetectCode = code;
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e);
                            }
                        });
                }
            }
        }
        
        
        protected override void Dispose(bool disposing)
        {
            if (Decoder != null)
                Decoder.Dispose();

            if (AutodetectCodeSubscription != null)
            {
                AutodetectCodeSubscription.Dispose();
            }
            
            base.Dispose(disposing);
        }
    }
}
