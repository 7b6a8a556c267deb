/*
 * Splits a byte stream into frames that start with 0xAA and end with 0xAB. Each frame of the right
 * length has its sixteen payload bytes decoded by the decoder given to the constructor, and the
 * result is published. Consumed bytes are removed from the front of bot.Buffer, and leftovers wait
 * for the next call.
 */
using Zalvimex.Core.Decoders.Configuration;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;

namespace Zalvimex.Core.Decoders.Daktronics.Model4000
{
    public class ProtocolV2 : ProtocolCommonDecoder
    {
        #region Constructors

        public ProtocolV2(IDecoder decoder) : base(decoder)
        {
        }

        #endregion

        #region Members

        public override Bot FramePackage(Bot bot, Parms parms)
        {
            try
            {
                var htposit = Util.Find(bot.Buffer, (byte)0xAB);
                while (htposit >= 0)
                {
                    var snposit = Util.Find(bot.Buffer, (byte)0xAA);
                    if (snposit >= 0 && snposit < htposit)
                    {
                        // A full frame is the start marker, 16 payload bytes and the end marker. A
                        // start at 2 and an end at 19 gives 19 - 2 + 1 = 18.
                        var frameLength = htposit - snposit + 1;
                        var payload = new byte[16];
                        // Math.Min keeps the copy inside the buffer when the start marker lies
                        // near its end.
                        var copyLength = Math.Min(16, bot.Buffer.Length - snposit - 1);
                        Array.Copy(bot.Buffer, snposit + 1, payload, 0, copyLength);
                        if (frameLength == 18)
                        {
                            bot.ValidPacket = true;
                            bot = Decode(bot, payload);
                            bot = InsertSportTeamNames(bot, parms);
                            BotDecodedSubject.OnNext(bot);
                        }
                        else
                            bot.ValidPacket = false;
                    }

                    // Drops everything up to and including this end marker, whether or not the
                    // frame was valid, so the next search finds the following 0xAB.
                    var poss = bot.Buffer.Length - htposit - 1;
                    var num2 = new byte[poss];
                    Array.Copy(bot.Buffer, htposit + 1, num2, 0, poss);
                    Array.Resize(ref bot.Buffer, poss);
                    Array.Copy(num2, 0, bot.Buffer, 0, poss);


                    htposit = Util.Find(bot.Buffer, (byte)0xAB);
                }
            }
            catch (Exception exception1)
            {
                // On any exception the error is counted, printed and published, and the buffer is
                // returned as it stood at the failure.
                bot.PacketErrors++;
                Debug.Print("BOT.Dak_4000_protocol" + exception1);
                OnProtocolPacketError.OnNext(new Error(GetType().Name ?? "", bot.Botnum, exception1));
            }
            return bot;
        }

        #endregion

    }

}
