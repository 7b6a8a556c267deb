using Zalvimex.Core.Decoders.Contracts;
using System;
using System.Reactive.Subjects;

namespace Zalvimex.Core.Decoders.Utilities
{
    /// <summary>
    /// Internal interface for autoclock-specific decoders
    /// </summary>
    internal interface IAutoClock : IDisposable
    {
        /// <summary>
        /// Set the internal clock with a timespan
        /// </summary>
        /// <param name="span"></param>
        /// <param name="isRunning"></param>
        void SetTime(TimeSpan span, bool isRunning);
    }

    /// <summary>
    /// Public interface for packet-decoders
    /// </summary>
    public interface IDecoder : IDisposable
    {
        /// <summary>
        /// Decode the packet
        /// </summary>
        /// <param name="packet"></param>
        /// <returns>Decoded event corresponding to the packet</returns>
        Sport Decode(byte[] packet);
    }

    /// <summary>
    /// Public interface for decoders with an autoclock
    /// </summary>
    public interface IDecoderAutoClock : IDecoder
    {
        /// <summary>
        /// Reactive subject for clock changes 
        /// </summary>
        ISubject<Sport> ClockChangedSubject { get; set; }
    }

    /// <summary>
    /// Public interface for decoders with an autodetect feature
    /// </summary>
    public interface IAutodetectDecoder : IDecoder
    {
        /// <summary>
        /// Reactive subject for auto-detect code
        /// </summary>
        ISubject<int> AutodetectCode { get; set; }
    }
}
