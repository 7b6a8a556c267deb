/*
 * Contract for protocol framers: FramePackage handles a bot's buffer, and decoded bots and errors
 * go out on two subjects.
 */
using Zalvimex.Core.Decoders.Configuration;
using System;
using System.Reactive.Subjects;

namespace Zalvimex.Core.Decoders
{
    public interface IProtocol : IDisposable
    {
        ISubject<Bot> BotDecodedSubject { get; }
        ISubject<Error> OnProtocolPacketError { get; }
        Bot FramePackage(Bot bot, Parms parms);
    }
}
