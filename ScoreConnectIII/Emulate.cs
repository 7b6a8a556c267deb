/*
 * Runs a stand-alone football game simulation for one bot slot, producing a scoreboard frame about
 * once a second, or every tenth of a second once the game clock is at one minute or less. Start
 * binds the slot's Bot, installs a Football object as its Sport, starts the MQTT publisher from
 * the base class and then loops. Each pass, BOTZero advances the simulated clocks, downs and
 * scores and pushes the frame to the web socket service, then the bot is marked valid and handed
 * to ProcessSBDATA. The loop ends when the shared cancel token fires or the slot's emulate setting
 * is cleared, and the instance then disposes itself.
 */
using Zalvimex.Core.Decoders.Contracts;
using Zalvimex.Core.Decoders.Utilities;
using System;
using System.Threading;

using static Util;

public class Emulate : MqttBotClient, IDisposable
{
    private bool _disposed;

    // Data
    private int _botZeroDelay;
    /// <summary>
    /// Game clock, counted down by BOTZero; Start overwrites this default with a random whole
    /// number of minutes.
    /// </summary>
    private TimeSpan _botZeroTime = new TimeSpan(0, 15, 0);
    /// <summary>
    /// Play clock, reset to 25 seconds whenever a simulated play begins.
    /// </summary>
    private TimeSpan _botZeroPlayclock = new TimeSpan(0, 0, 25);
    private int _botZeroQtr = 1;
    private int _botZeroHs;
    private int _botZeroVs;
    private int _botZeroDown = 1;
    private int _botZeroToGo = 10;
    private int _botZeroBallOn = 20;
    private Random _botZeroRnd = new Random();
    private Football _football;
    private int _slot; // which device running on, one emulate(device could be changed after application started)
    
    public void Start(Object obj)
    {
        // obj must be a boxed int slot index; the same index selects both ConfigData.Bots and
        // settings.parms.
        _slot = (int)obj;
        Bot = ConfigData.Bots[_slot];
        
        // Getting started
        Util.Debug.Print("Data Emulation", "Data Emulation Started");

        Int64 sleepticks = 0;
        Int32 rndtime;
        Random cmdrand;
        cmdrand = new Random();

        // Initialize Football values
        rndtime = cmdrand.Next(1, Bot.interval);
        _botZeroTime = new TimeSpan(0, rndtime, 0);
        _football = new Football();
        _football.EventId = EventType.Football;
        Bot.Sport = _football;

        // The MQTT task reads Bot, so Bot must be assigned before this call.
        StartMqttClient();

        while (ConfigData.CancelToken.IsCancellationRequested == false && ConfigData.settings.parms[_slot].emulate == true)
        {
            Int64 ticks;
            ticks = DateTime.Now.Ticks;

            ////  Emulation Data Processing  ////

            BOTZero();

            Bot.ValidPacket = true;
            Bot.Data = true;

			// Process SB Data interface
			ProcessSBDATA.Process(Bot, ConfigData.settings.parms[_slot]);

            // Data processing time and timing.
            if (Bot.Sport.ClockMode == '.')
            {
                // Ticks are 100 ns units, so dividing by 10000 gives elapsed milliseconds; a 30 ms
                // pass sleeps 70 ms in tenths mode, keeping a 100 ms period, or 970 ms for the 1 s
                // period.
                sleepticks = 100 - (DateTime.Now.Ticks - ticks) / 10000;
            }
            else
            {
                sleepticks = 1000 - (DateTime.Now.Ticks - ticks) / 10000;
            }

            // A pass longer than the period gives a negative value, and Thread.Sleep waits forever
            // on -1 and throws below that, so it is clamped to zero.
            if (sleepticks < 0) sleepticks = 0;

            //Sleep for the bot's time... in milliseconds
            Thread.Sleep((Int32)sleepticks);
        }
        Util.Debug.Print("Data Emulation", "Data Emulation Stopped");
        Bot.botzerothread = null;
        Dispose();
    }

    public void Dispose()
    {
        Dispose(true);
    }
    /// <summary>
    /// Releases the local-server subscription and then the base class's MQTT resources; any
    /// exception is logged rather than rethrown.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        try
        {
            if (!_disposed)
            {
                _onUseLocalMqttServerSubscription?.Dispose();
                DisposeSafelyResources();
            }
        }
        catch (Exception e)
        {
            Util.Debug.Print("Data Emulation", "BOTZero Error: " + e.Message);
        }
    }

    // Stand-alone bot mode
    private void BOTZero()
    {
        // Each call is one tick of the simulation: it steps the game clock, advances play-clock,
        // down and score state in whole-second mode, then serializes the Football into Bot.sbdata;
        // an exception is logged and that frame is skipped.
        string simdata = "";
        try
        {
            // Above one minute the clock steps one second and shows MMSS, e.g. 1:01 becomes 1:00
            // shown as 0100; at 1:00 or less it steps 100 ms and shows SS plus tenths, e.g. 45.4
            // becomes 45.3 shown as 453.
            if (_botZeroTime.TotalSeconds > 60)
            {
                _botZeroTime = _botZeroTime.Subtract(new TimeSpan(0, 0, 1));
                simdata = _botZeroTime.Minutes.ToString("D2") + _botZeroTime.Seconds.ToString("D2");
                _football.ClockMode = ':';
            }
            else
            {
                _botZeroTime = _botZeroTime.Subtract(new TimeSpan(0, 0, 0, 0, 100));
                simdata = _botZeroTime.Seconds.ToString("D2") + (_botZeroTime.Milliseconds / 100).ToString("D1");
                _football.ClockMode = '.';
            }

            Char[] cdata = simdata.ToCharArray();
            // The zero check runs after formatting, so 000 is still shown once; the reset adds one
            // extra second so the next decrement shows exactly interval:00.
            if (_botZeroTime == new TimeSpan(0, 0, 0))
            {
                _botZeroTime = new TimeSpan(0, Bot.interval, 1);
                _botZeroQtr++;
                // After the fourth quarter a new game starts with both scores cleared.
                if (_botZeroQtr > 4)
                {
                    _botZeroQtr = 1;
                    _botZeroHs = 0;
                    _botZeroVs = 0;
                }
            }
            // This reads the mode just set on _football, which Start installed as Bot.Sport, so
            // cdata has three characters here and four in the other branch.
            if (Bot.Sport.ClockMode == '.')
            {
                _football.ClockMinutesTens = ' ';
                _football.ClockMinutesOnes = ' ';
                _football.ClockSecondTens = cdata[0];
                _football.ClockSecondOnes = cdata[1];
                _football.ClockTenthsSecond = cdata[2];
            }
            else
            {
                _football.ClockMinutesTens = cdata[0];
                _football.ClockMinutesOnes = cdata[1];
                _football.ClockSecondTens = cdata[2];
                _football.ClockSecondOnes = cdata[3];
                _football.ClockTenthsSecond = '0';

                // Play clock and play outcomes only advance while the game clock ticks in whole
                // seconds; a nonzero _botZeroDelay holds the play clock still after each play.
                if (_botZeroDelay == 0)
                {
                    _botZeroPlayclock = _botZeroPlayclock.Subtract(new TimeSpan(0, 0, 1));
                    Char[] cpc = _botZeroPlayclock.Seconds.ToString("D2").ToCharArray();
                    _football.PlayClockTens = cpc[0];
                    _football.PlayClockOnes = cpc[1];

                    // A new play starts with a one-in-three chance per tick, or when the play
                    // clock reaches zero.
                    if (_botZeroRnd.Next(3) == 2 || _botZeroPlayclock == new TimeSpan(0, 0, 0))
                    {
                        _botZeroPlayclock = new TimeSpan(0, 0, 25);
                        cpc = _botZeroPlayclock.Seconds.ToString("D2").ToCharArray();
                        _football.PlayClockTens = cpc[0];
                        _football.PlayClockOnes = cpc[1];

                        // About one play in nine is a home field goal; otherwise a second
                        // independent roll gives the guest one in nine; either puts the ball on
                        // the 20 and moves the possession arrow.
                        if (_botZeroRnd.Next(9) == 3)
                        {
                            _botZeroHs = _botZeroHs + 3;
                            _football.HomePossession = ' ';
                            _football.GuestPossession = '>';
                            _botZeroBallOn = 20;
                        }
                        else if (_botZeroRnd.Next(9) == 8)
                        {
                            _botZeroVs = _botZeroVs + 3;
                            _football.HomePossession = '<';
                            _football.GuestPossession = ' ';
                            _botZeroBallOn = 20;
                        }

                        _botZeroDown++;
                        // The gain is 1 to 15 yards.
                        Int32 yardsChange = _botZeroRnd.Next(15) + 1;
                        _botZeroBallOn += yardsChange;
                        Int32 _botZeroBallOnTemp = _botZeroBallOn;
                        // Positions past midfield are mirrored for display, e.g. 58 shows as 42; a
                        // raw value above 100 mirrors below zero and shows as 20, while the raw
                        // value itself is kept.
                        if (_botZeroBallOn > 50)
                        {
                            _botZeroBallOnTemp = 50 - (_botZeroBallOn - 50);
                        }
                        if (_botZeroBallOnTemp > 50 || _botZeroBallOnTemp < 0)
                            _botZeroBallOnTemp = 20;

                        // A fifth down resets to first and 10; otherwise only a negative remaining
                        // distance counts as a first down, so a gain exactly equal to the distance
                        // leaves 0 to go.
                        if (_botZeroDown > 4)
                        {
                            _botZeroDown = 1;
                            _botZeroToGo = 10;
                        }
                        else
                        {
                            _botZeroToGo = _botZeroToGo - yardsChange;
                            if (_botZeroToGo < 0)
                            {
                                _botZeroDown = 1;
                                _botZeroToGo = 10;
                            }
                        }

                        // Scores, distance and ball position are written as two zero-padded
                        // digits, one char per display field.
                        Char[] cHs = _botZeroHs.ToString("D2").ToCharArray();
                        _football.HomeScoreTens = cHs[0];
                        _football.HomeScoreOnes = cHs[1];

                        Char[] cVs = _botZeroVs.ToString("D2").ToCharArray();
                        _football.GuestScoreTens = cVs[0];
                        _football.GuestScoreOnes = cVs[1];

                        Char[] cToGo = _botZeroToGo.ToString("D2").ToCharArray();
                        _football.ToGoTens = cToGo[0];
                        _football.ToGoOnes = cToGo[1];

                        Char[] cBallOn = _botZeroBallOnTemp.ToString("D2").ToCharArray();
                        _football.BallOnTens = cBallOn[0];
                        _football.BallOnOnes = cBallOn[1];

                        // Down is 1 to 4 at this point, so its single digit fits one char.
                        _football.Down = _botZeroDown.ToString().ToCharArray()[0];

                        // Holds the play clock still for the next 5 to 9 whole-second ticks.
                        _botZeroDelay = _botZeroRnd.Next(5) + 5;
                    }
                }
                else
                {
                    _botZeroDelay--;
                }
            }

            _football.HomeTimeouts = '0';
            _football.GuestTimeouts = '5';
            _football.Quarter = _botZeroQtr.ToString().ToCharArray()[0];

            Bot.sbdata = _football.ParseToSbData();

            // Video signal reference for replay to begin
            DecoderCommon.add_camera(Bot.sbdata, 0);
            DecoderCommon.add_botnum(Bot.sbdata, 0);
            // Stamps the frame with the current UTC time.
            DecoderCommon.add_timestamp(Bot.sbdata);

            // The frame goes to the web socket service as a string; MQTT publishing reads
            // Bot.sbdata separately in the base class task.
            Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.SBData, new string(Bot.sbdata));
        }
        catch (Exception e)
        {
            Zalvimex.Core.Decoders.Utilities.Debug.Print("BotZero: " + e.Message);
        }
    }
}
