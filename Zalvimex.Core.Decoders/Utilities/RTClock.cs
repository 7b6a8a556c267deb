namespace Zalvimex.Core.Decoders.Utilities
{
    using System;

    /// <summary>
    /// Real time clock.
    /// </summary>
    public class RTClock
    {
        #region Public variables
        /// <summary>
        /// is the clock running.
        /// </summary>
        public bool Run;
        #endregion

        #region Private variables
        /// <summary>
        /// keep track of wheter it was runing or stop.
        /// </summary>
        private bool _run;

        /// <summary>
        /// set the time clock.
        /// </summary>
        private TimeSpan _settime;

        /// <summary>
        /// acutal value of the time passed.
        /// </summary>
        private TimeSpan _setvalue;
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the time.
        /// </summary>
        /// <value>The time.</value>
        public TimeSpan Time
        {
            get
            {
                // Reading this property has side effects. The countdown starts at the first read
                // after Run is set, not when Run is set.
                if (this.Run == true)
                {
                    // first time start.
                    if (this._run == false)
                    {
                        this._run = true;
                        // setup time.
                        this._settime = TimeSpan.FromTicks(DateTime.Now.Add(this._setvalue).Ticks);
                    }
                    // _time is ticks based.    
                    var time = TimeSpan.FromTicks(this._settime.Ticks - DateTime.Now.Ticks);
                    // Once the end time has passed, the clock stays at zero.
                    if (time.Ticks < 0)
                    {
                        time = new TimeSpan(0, 0, 0);
                    }
                    return time;
                }
                // Stopping resets the start flag and returns the set value, not the remaining
                // time.
                this._run = false;
                return this._setvalue;
            }
            set
            {
                this._setvalue = value;
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Clock the specified time.
        /// </summary>
        /// <param name="ts">Time.</param>
        public char[] Clock(TimeSpan ts)
        {
            // Hours are folded into minutes and milliseconds are cut to tenths. For example,
            // 1:05:07.850 gives "65078". More than 99 minutes gives a longer array.
            var retVal = (((ts.Hours * 60) + ts.Minutes).ToString("D2") +
             ts.Seconds.ToString("D2") + (ts.Milliseconds / 100).ToString("D1")).ToCharArray();
            return retVal;
        }
        #endregion
    }
}
