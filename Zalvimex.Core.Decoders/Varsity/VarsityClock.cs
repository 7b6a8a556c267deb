using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Zalvimex.Core.Decoders.Varsity
{
    /// <summary>
    /// VarsityClock class creates a instance of clock task which runs every 50 milliseconds. The task will be stopped on disposal of VarsityClock.
    /// On each run it passes the current time, rounded when a rounding function is given, to the clock method.
    /// </summary>
    internal class VarsityClock : IAutoClock, IDisposable
    {
        /// <summary>
        /// Clock resolution in milliseconds.
        /// </summary>
        private const int CLOCK_RES = 50;
        /// <summary>
        /// Flag indicating whether the clock is running.
        /// </summary>
        public bool _running;
        /// <summary>
        /// Cancellation token source for stopping the clock task.
        /// </summary>
        private readonly CancellationTokenSource _cancellationToken;

        /// <summary>
        /// Flag indicating if object has been disposed.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// Action to be invoked at each clock interval with the current time.
        /// </summary>
        private readonly Action<char[]> _clockMethod;

        /// <summary>
        /// Function to round the current time to the nearest discrete interval.
        /// </summary>
        private readonly Func<TimeSpan, TimeSpan> _roundFunction;

        /// <summary>
        /// Real-time clock instance for tracking time.
        /// </summary>
        private readonly RTClock _rtclock = new RTClock();

        /// <summary>
        /// Constructor with no rounding function.
        /// </summary>
        /// <param name="clockMethod">Action to be performed at each clock interval with the current time.</param>
        public VarsityClock(Action<char[]> clockMethod)
        {
            _cancellationToken = new CancellationTokenSource();
            _rtclock.Time = new TimeSpan(0, 0, 0);

            _clockMethod = clockMethod;
            _running = true;
            // The token only stops the task if it is cancelled before the task starts. After that,
            // Start polls it once per tick.
            Task.Run(Start, _cancellationToken.Token);
        }

        /// <summary>
        /// Constructor with rounding function specified.
        /// </summary>
        /// <param name="clockMethod">Action to be performed at each clock interval with rounded time.</param>
        /// <param name="roundFunction">Function to round time to discrete clock interval.</param>
        public VarsityClock(Action<char[]> clockMethod, Func<TimeSpan, TimeSpan> roundFunction)
            : this(clockMethod)
        {
            // The chained constructor has already started the task, so ticks before this
            // assignment pass unrounded time.
            _roundFunction = roundFunction;
        }

        /// <summary>
        /// Set clock to the specified time and optionally restart clock.
        /// </summary>
        /// <param name="span">New time for clock.</param>
        /// <param name="isRunning">Whether to start running the clock after setting the time.</param>
        public void SetTime(TimeSpan span, bool isRunning)
        {
            _rtclock.Run = isRunning;
            _rtclock.Time = span;
        }

        /// <summary>
        /// Dispose method to stop the clock task and free it's resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose method to stop the clock task and free it's resources.
        /// </summary>
        /// <param name="disposing">Flag indicating if Dispose() was called on object.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Cancel comes before Dispose so the loop sees the request. The loop exits
                    // only after its current sleep, up to one interval later.
                    _cancellationToken.Cancel();
                    _cancellationToken.Dispose();
                }

                // Later calls do nothing, so Dispose may be called more than once.
                disposedValue = true;
            }
        }

        /// <summary>
        /// Start the clock. Runs until cancellation is requested.
        /// </summary>
        private void Start()
        {
            Stopwatch stopwatch = new Stopwatch();
            // The first tick sleeps a full interval. Later sleeps are 100 minus the last loop
            // time: a 50 ms sleep plus a 3 ms callback gives 53, so the next sleep is 47.
            long sleepMs = CLOCK_RES;
            while (!_cancellationToken.IsCancellationRequested)
            {
                //restart stopwatch each time task goes through execution
                stopwatch.Restart();

                //Call clock method with the updated time
                CallClockMethod();

                //sleep clock task until next tick
                Thread.Sleep((int)sleepMs);

                //calculate sleep time to run again after the clock resolution
                sleepMs = CLOCK_RES - ((int)stopwatch.ElapsedMilliseconds - CLOCK_RES);

                //adjust to not be negative
                if (sleepMs < 0)
                {
                    // A loop longer than 100 ms would give a negative value, which Thread.Sleep
                    // rejects except for -1, so fall back to a full interval.
                    sleepMs = CLOCK_RES;
                }
            }
        }

        /// <summary>
        /// Call the clock method at a discrete interval.
        /// </summary>
        private void CallClockMethod()
        {
            // Without a callback, ticks still run but do nothing.
            if (_clockMethod == null) { return; }

            if (_roundFunction == null)
            {
                _clockMethod.Invoke(_rtclock.Clock(_rtclock.Time));
            }
            else
            {
                // Time is read once per tick. Rounding changes only the value passed on, not the
                // stored time.
                TimeSpan roundedTime = _roundFunction.Invoke(_rtclock.Time);
                _clockMethod.Invoke(_rtclock.Clock(roundedTime));
            }
        }
    }
}
