/*
 * Counts down from a set span: while Run is false, Time returns that span, and once Run is true,
 * reads return the time left, stopping at zero. Clock turns a span into digit characters.
 */
using System;

public class RTClock
{
    public bool Run;
    
    private bool _run;
    private TimeSpan _setTime;
    private TimeSpan _setValue;

    public TimeSpan Time
    {
        set
        {
            _setValue = value;
        }
        get
        {
            if (Run == false)
            {
                _run = false;
                return _setValue;
            }

            // The deadline is fixed at the first read after Run turns true, so a new set value
            // applies only after Run is cleared and Time is read.
            if (_run == false)
            {
                _setTime = TimeSpan.FromTicks(DateTime.Now.Add(_setValue).Ticks);
                _run = true;
            }

            var ts = TimeSpan.FromTicks(_setTime.Ticks - DateTime.Now.Ticks);

            if (ts.Ticks < 0)
            {
                ts = new TimeSpan(0,0,0);
            }
            

            return ts; 
        }
    }

    public char[] Clock(TimeSpan ts)
    {
        // Days are dropped and hours fold into minutes, so 1h 5m 7.3s gives "65073".
        return (((ts.Hours * 60 + ts.Minutes).ToString("D2") + ts.Seconds.ToString("D2") + (ts.Milliseconds / 100).ToString("D1"))
            .ToCharArray());
    }
}
