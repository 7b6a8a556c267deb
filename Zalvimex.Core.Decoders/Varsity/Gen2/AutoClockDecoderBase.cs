/*
 * Turns Gen2 Varsity clock packets into updates of one shared sport entity of type T. SetClocks
 * reads a millisecond count and passes it to the main or play clock with a run or stop flag.
 * Derived decoders must create those clocks. MainClock and the derived PlayClock write digit
 * characters into Sport and publish it on ClockChangedSubject.
 */
using System;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Gen2
{
    abstract class AutoClockDecoderBase<T> : DecoderCommon, IDecoderAutoClock where T : Sport, new()
    {
        protected IAutoClock _mainClock;
        protected IAutoClock _playClock;
        /// <summary>
        /// Created once in the constructor and changed by every decode, so fields a packet does not
        /// touch keep their last value.
        /// </summary>
        protected T Sport;
        protected abstract void PlayClock(char[] ts);
        public abstract Sport Decode(byte[] packet);
        public ISubject<Sport> ClockChangedSubject { get; set; }

        protected AutoClockDecoderBase()
        {
            Sport = new T();
            ClockChangedSubject = new Subject<Sport>();
        }

        /// <summary>
        /// Byte 6 selects the clock and whether it runs, and any other value changes nothing. Both
        /// clock fields must already be assigned, since they are used without a null check.
        /// </summary>
        protected void SetClocks(byte[] packet)
        {
            switch (packet[6])
            {
                case 0x00: // Main clock running.
                    _mainClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), true);
                    Sport.InternalClockStatus = 'R';
                    break;
                case 0x01: // Main clock stopped.
                    _mainClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), false);
                    Sport.InternalClockStatus = 'S';
                    break;
                case 0x04: // Play clock running.
                    _playClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), true);
                    Sport.PlayClockStatusInternal = 'R';
                    break;
                case 0x05: // Play clock stopped.
                    _playClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), false);
                    Sport.PlayClockStatusInternal = 'S';
                    break;
            }
        }

        /// <summary>
        /// Needs at least five characters: minutes tens and ones, seconds tens and ones, then
        /// tenths. Zero minutes shows seconds and tenths in '.' mode, so "00345" becomes 34.5.
        /// Otherwise minutes and seconds show in ':' mode with tenths forced to '0', so "01230"
        /// becomes 01:23. A short array throws, which is caught and logged, and nothing is
        /// published.
        /// </summary>
        protected void MainClock(char[] ts)
        {
            try
            {
                if (ts[0] == '0' && ts[1] == '0')
                {
                    Sport.ClockMode = '.';
                    Sport.ClockMinutesTens = '0';
                    Sport.ClockMinutesOnes = '0';
                    Sport.ClockSecondTens = ts[2];
                    Sport.ClockSecondOnes = ts[3];
                    Sport.ClockTenthsSecond = ts[4];
                }
                else
                {
                    Sport.ClockMode = ':';
                    Sport.ClockMinutesTens = ts[0];
                    Sport.ClockMinutesOnes = ts[1];
                    Sport.ClockSecondTens = ts[2];
                    Sport.ClockSecondOnes = ts[3];
                    Sport.ClockTenthsSecond = '0';
                }
                ClockChangedSubject.OnNext(Sport);
            }
            catch (Exception e)
            {
                Debug.Print("AutoClockDecoderBase.MainClock: " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Byte 7 picks home (0x00) or visitor (0x01), and the name is read as ASCII from byte 8.
        /// Other selector values are ignored.
        /// </summary>
        protected void SetTeamNames(byte[] packet)
        {
            switch (packet[7])
            {
                case 0x00:
                    SetHomeName(Sport, packet, p => Ascii(p), 8);
                    break;
                case 0x01:
                    SetVisitorName(Sport, packet, p => Ascii(p), 8);
                    break;
            }
        }

        /// <summary>
        /// From one minute up, any leftover milliseconds round up to the next second: 1:05.300
        /// becomes 1:06, and 1:59.500 gives 60 seconds, which TimeSpan carries to 2:00. Below a
        /// minute they round up to the next tenth: 12.340 gives t = 3 with remainder 40, so 12.400.
        /// Only the Minutes component is tested.
        /// </summary>
        protected TimeSpan RoundTime(TimeSpan ts)
        {
            TimeSpan result;
            int minutes;
            int seconds;

            if (ts.Minutes > 0) // Above 1 min.
            {
                minutes = ts.Minutes;
                seconds = ts.Seconds;
                if (ts.Milliseconds > 0)
                {
                    seconds++;
                }
                result = new TimeSpan(0, minutes, seconds);
            }
            else // Below 1 min.
            {
                seconds = ts.Seconds;
                var t = ts.Milliseconds / 100;
                if (ts.Milliseconds - t * 100 > 0) // Round
                {
                    t++;
                }
                result = new TimeSpan(0, 0, 0, seconds, t*100);
            }
            return result;
        }

        /// <summary>
        /// Bytes 7 to 10 form a little-endian count with byte 7 lowest, so 0x10, 0x27, 0x00, 0x00
        /// gives 10000 ms.
        /// </summary>
        private static int GetMilliSeconds(byte[] packet)
        {
            return packet[10]*16777216 + packet[9]*65536 + packet[8]*256 + packet[7];
        }

        /// <summary>
        /// Either clock may be null if the derived class never created it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_mainClock != null)
            {
                _mainClock.Dispose();
            }
            if (_playClock != null)
            {
                _playClock.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
