/*
 * Infers whether a main clock or a play clock is running when the feed reports no status, by
 * comparing successive clock values against stopwatches. A changing value means running ('R'). A
 * value that holds past a time limit means stopped ('S'), and between those cases the caller's
 * status is kept. Each clock stores its previous value, -1 until first seen, so one instance
 * follows one clock stream.
 */
using System;
using System.Diagnostics;

namespace Zalvimex.Core.Decoders.Contracts.ClockStatusEmulator
{
    public class StartStopSignalEmulator
    {
        private readonly Stopwatch _playClockStopwatch;
        private readonly Stopwatch _mainClockStopStopwatch;
        private int _mainClock;
        private int _playClock;

        public StartStopSignalEmulator()
        {
            _mainClock = -1;
            _playClock = -1;
            _playClockStopwatch = new Stopwatch();
            _mainClockStopStopwatch = new Stopwatch();
        }

        #region Main clock

        public char EmulateMainClock(char internalClockStatus, char emulatedClockStatus, Sport sport)
        {
            // A blank internal status means the source sent none. Any other value skips emulation
            // and returns the passed status, with blank turned into 'S'. The first emulated call
            // stores the starting value and starts timing.
            if (internalClockStatus == ' ')
            {
                if (_mainClock == -1)
                {
                    _mainClock = GetRunningClockFromMainClock(sport);
                    _mainClockStopStopwatch.Restart();
                }

                // Nothing here stores the emulated status, so for a stopped status to persist the
                // caller must pass back the previous return value.
                emulatedClockStatus = MainClockStatusEmulation(emulatedClockStatus, sport);
            }

            emulatedClockStatus = emulatedClockStatus == ' ' ? 'S' : emulatedClockStatus;
            return emulatedClockStatus;
        }

        public char EmulatePlayClock(char playClockStatusInternal, char emulatedPlayClockStatus, int playClock)
        {
            if (playClockStatusInternal == ' ')
            {
                if (_playClock == -1)
                {
                    _playClock = playClock;
                    _playClockStopwatch.Restart();
                }

                emulatedPlayClockStatus = PlayClockStatusEmulation(emulatedPlayClockStatus, playClock);
            }

            emulatedPlayClockStatus = emulatedPlayClockStatus == ' ' ? 'S' : emulatedPlayClockStatus;

            return emulatedPlayClockStatus;
        }

        #endregion

        #region Main Clock Logic
        private char MainClockStatusEmulation(char emulatedClockStatus, Sport sport)
        {
            var mainClock = GetRunningClockFromMainClock(sport);
            // Any change to a non-zero value counts as running and restarts the stop timer; a
            // clock at zero is always stopped.
            if (mainClock != _mainClock && mainClock != 0)
            {
                emulatedClockStatus = 'R';
                _mainClockStopStopwatch.Restart();
            }
            else
            {
                // A whole-second display (':') needs 1500 ms without change before it counts as
                // stopped, and a tenths display ('.') needs 150 ms. Reset leaves elapsed time at
                // zero, so this branch does not fire again until a change restarts timing.
                if (mainClock == 0 || ((sport.ClockMode == ':') && mainClock == _mainClock && _mainClockStopStopwatch.ElapsedMilliseconds >= 1500) || ((sport.ClockMode == '.') && mainClock == _mainClock && _mainClockStopStopwatch.ElapsedMilliseconds >= 150))
                {
                    emulatedClockStatus = 'S';
                    _mainClockStopStopwatch.Reset();
                }
            }
            _mainClock = mainClock;
            return emulatedClockStatus;
        }

        private int GetRunningClockFromMainClock(Sport sport)
        {
            // Values are in tenths of a second. The result stays -1 for a clock mode other than
            // ':' or '.', and a digit group that fails to parse counts as 0.
            var runningClock = -1;

            try
            {
                switch (sport.ClockMode)
                {
                    case '.':  // tenths of seconds clock mode
                        int.TryParse($"{sport.ClockSecondTens}{sport.ClockSecondOnes}", out var seconds);
                        int.TryParse($"{sport.ClockTenthsSecond}", out var milliseconds);
                        // For example, '5', '9' and '3' give 59*10 + 3 = 593.
                        runningClock = (seconds * 10) + milliseconds;
                        break;
                    case ':': // Minutes, Seconds clock mode
                        int.TryParse($"{sport.ClockMinutesTens}{sport.ClockMinutesOnes}".Trim(), out var minutes);
                        int.TryParse($"{sport.ClockSecondTens}{sport.ClockSecondOnes}".Trim(), out seconds);
                        // For example, 12:34 gives 12*600 + 34*10 = 7540.
                        runningClock = (minutes * 60 * 10) + (seconds * 10);
                        break;
                }
            }
            catch
            {
                runningClock = 0;
            }

            return runningClock;
        }

        #endregion

        private char PlayClockStatusEmulation(char emulatedPlayClockStatus, int playClock)
        {

            // Follows the main clock rule, but with a single 1500 ms limit and no special case for
            // zero.
            if (playClock != _playClock)
            {
                emulatedPlayClockStatus = 'R';
                _playClockStopwatch.Restart();
            }
            else
            {
                if (playClock == _playClock && _playClockStopwatch.ElapsedMilliseconds >= 1500)
                {
                    emulatedPlayClockStatus = 'S';
                    _playClockStopwatch.Reset();
                }
            }
            _playClock = playClock;
            return emulatedPlayClockStatus;
        }

        /// <summary>
        /// Converts whole seconds to tenths, so "25" gives 250; text that fails to parse gives 0.
        /// </summary>
        protected int GetRunningPlayClock(string data)
        {

            var result = int.TryParse(data, out var res);
            if (result)
            {
                return res*10; 
            }
            else {
                return 0;
            }
        }

    }

}
