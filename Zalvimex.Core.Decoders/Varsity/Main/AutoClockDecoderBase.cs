/*
 * Plays the same clock role as the Gen2 base but for the main Varsity format. The type byte at
 * packet[1] chooses either a clock command or a data callback. Clock time arrives as big-endian
 * hundredths. MainClock skips updates whose digits match the last ones handled. Derived decoders
 * assign both clocks and pass their own data handler to SetClocks, and every write lands on the
 * single Sport instance built in the constructor.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;

namespace Zalvimex.Core.Decoders.Varsity.Main
{
    abstract class AutoClockDecoderBase<T> : DecoderCommon, IDecoderAutoClock where T : Sport, new()
    {
        protected IAutoClock _mainClock;
        protected IAutoClock _playClock;
        protected T Sport;
        /// <summary>
        /// Holds the last five digits handled by MainClock. It starts as five '0' characters, so a
        /// first reading of all zeros counts as unchanged and is not published.
        /// </summary>
        private char[] _oldTime;
        protected abstract void PlayClock(char[] ts);
        public abstract Sport Decode(byte[] packet);
        public ISubject<Sport> ClockChangedSubject { get; set; }

        protected AutoClockDecoderBase()
        {
            Sport = new T();
            ClockChangedSubject = new Subject<Sport>();
            _oldTime = Enumerable.Range(0, 5).Select(x=>'0').ToArray();
        }

        /// <summary>
        /// From one minute up, it rounds up to the next second only when at least 100 ms remain:
        /// 1:05.050 stays 1:05, but 1:05.300 becomes 1:06. Below a minute, it rounds up to the next
        /// tenth when the hundredths digit is nonzero: 12.340 gives tenths 3 with remainder 4, so
        /// 12.400, while 12.305 gives remainder 0 and stays 12.300.
        /// </summary>
        protected TimeSpan RoundTime(TimeSpan ts)
        {
            TimeSpan result;
            int minutes;
            int seconds;
            int tenths;

            if (ts.Minutes > 0) // Above 1 min.
            {
                minutes = ts.Minutes;
                seconds = ts.Seconds;
                tenths = ts.Milliseconds/100;
                if (tenths > 0)
                {
                    seconds++;
                }
                result = new TimeSpan(0, minutes, seconds);
            }
            else // Below 1 min.
            {
                seconds = ts.Seconds;
                
                tenths = ts.Milliseconds/100;
                if ((ts.Milliseconds/10)-(tenths*10) > 0) // Round
                {
                    tenths++;
                }
                result = new TimeSpan(0, 0, 0, seconds, tenths*100);
            }
            return result;
        }

        /// <summary>
        /// Types 0x49 and 0x4c set the main clock running or stopped, and 0x4d and 0x4e do the same
        /// for the play clock. Every other type goes to setData with the length byte and the type,
        /// which is how derived decoders receive score and status packets.
        /// </summary>
        protected void SetClocks(byte[] packet,  Action<byte[], int, byte> setData)
        {
            var typ = packet[1];
            var len = packet[0]; //packetLength;
            switch (typ)
            {
                case 0x49:
                    _mainClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), true);
                    Sport.InternalClockStatus = 'R'; // Running clock
                    break;
                case 0x4c:
                    _mainClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), false);
                    Sport.InternalClockStatus = 'S'; // Stopped clock
                    break;
                case 0x4d:
                    _playClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), true);
                    Sport.PlayClockStatusInternal = 'R'; // Running clock
                    break;
                case 0x4e:
                    _playClock.SetTime(new TimeSpan(0, 0, 0, 0, GetMilliSeconds(packet)), false);
                    Sport.PlayClockStatusInternal = 'S'; // Stopped clock
                    break;
                default:
                    setData(packet, len, typ);
                    break;
            }
        }

        /// <summary>
        /// Bytes 3 to 6 form a big-endian count with byte 6 lowest, so 0x00, 0x00, 0x17, 0x70 is
        /// 6000 hundredths, giving 60000 ms.
        /// </summary>
        private static int GetMilliSeconds(byte[] packet)
        {
            // The time arrives in hundredths of a second and is converted to milliseconds.
            return (packet[3] * 16777216 + packet[4] * 65536 + packet[5] * 256 + packet[6]) * 10;
        }

        protected void MainClock(char[] ts)
        {
            try
            {
                // If all five digits match the previous call, it returns without writing or
                // publishing.
                if (ts[0] == _oldTime[0] &&
                    ts[1] == _oldTime[1] &&
                    ts[2] == _oldTime[2] &&
                    ts[3] == _oldTime[3] &&
                    ts[4] == _oldTime[4])
                {
                    return;
                }
                _oldTime = ts;

                // Zero minutes shows seconds and tenths with '.', so "00345" becomes 34.5.
                // Otherwise it shows minutes and seconds with ':' and tenths forced to '0', so
                // "01230" becomes 01:23.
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
        /// Disposes whichever clocks were created, then the base.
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
