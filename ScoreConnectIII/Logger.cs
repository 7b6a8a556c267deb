/*
 * Runs a background file logger. Create stores the settings, makes the log directory and starts a
 * watch thread. Every 2 seconds the watch thread checks the writer thread and, if it is missing or
 * dead, builds a new queue and starts a new writer. WriteLog adds a timestamped message to the
 * queue under a lock and signals a semaphore. The writer drains the queue into a daily file and
 * pushes each line and a status update over the WebSocket service. Until Create has run and the
 * first queue exists, WriteLog drops messages.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public class Logger
{
    private static Thread _logThread = null;
    private static Thread _logWatchThread = null;
    /// <summary>
    /// Starts at zero. Each WriteLog releases it once, and the writer waits on it for at most one
    /// second, so status pushes still run when nothing is logged.
    /// </summary>
    private static SemaphoreSlim _logTrigger = new System.Threading.SemaphoreSlim(0);
    private static string _logFilePath;
    private static string _logName = "";
    private static StreamWriter _log;
    /// <summary>
    /// Replaced each time a writer thread is started. The depth passed to the constructor is only
    /// the initial capacity, not a limit.
    /// </summary>
    private static Queue<LogMsg> _logFifo;
    private static readonly object _logFifoLock = new object();
    /// <summary>
    /// Holds the most recently written formatted line.
    /// </summary>
    public static string CompleteMessage = "";
    private static int _logDepth = 128;
    /// <summary>
    /// Age in months that Prune uses to delete old files.
    /// </summary>
    private static int _logLife = 3;
    private static bool _enabled = false;

    class LogMsg
    {
        public int slot;
        public DateTime timestamp;
        public string msg;
    }

    /// <summary>
    /// Must run before WriteLog has any effect. Nothing stops a second call from starting another
    /// watch thread.
    /// </summary>
    public static void Create(string path, string name, int depth, int log_life)
    {
        _enabled = true;
        _logFilePath = path;
        _logDepth = depth;
        _logName = name;
        _logLife = log_life;
        if (!Directory.Exists(_logFilePath)) {
            Directory.CreateDirectory(_logFilePath);
        }
        _logWatchThread = new Thread(LogWatchTask);
        _logWatchThread.IsBackground = true;
        _logWatchThread.Start();
    }

    /// <summary>
    /// Checks the Linux directory, then a subfolder of common application data, then a temp
    /// subfolder. Writability is tested on the base directory, not on the subfolder that is
    /// returned.
    /// </summary>
    public static string GetLoggingPath()
    {
        string linuxLogDir = "/var/log/scoreconnectiii/";
        string winLogDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
        string tempLogDir = Path.GetTempPath();

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux) && IsDirectoryWritable(linuxLogDir))
        {
            return linuxLogDir;
        }
        else if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows) && IsDirectoryWritable(winLogDir))
        {
            // We use CommonApplicationData or AllUsersProfile 
            return Path.Combine(winLogDir, "Zalvimex LLC", "ScoreConnectIII", "Logs");

        }
        else if (IsDirectoryWritable(tempLogDir))
        {
            return Path.Combine(tempLogDir, "scoreconnectiii");
        }
        else
        {
            throw new Exception("Could not find and write to an appropiate logging directory.");
        }
    }

    /// <summary>
    /// Creates a randomly named file that is deleted when closed. Any exception, including a
    /// missing directory, gives false.
    /// </summary>
    static bool IsDirectoryWritable(string dirPath)
    {
        try
        {
            // try writing a file to the directory, will automatically cleanup after itself
            using (FileStream fs = File.Create(
                Path.Combine(dirPath, Path.GetRandomFileName()),
                1,
                FileOptions.DeleteOnClose)) { }
            return true;
        }
        catch
        {
            Console.WriteLine($"Logs Directory [ {dirPath} ] is not writable");
            return false;
        }
    }

    /// <summary>
    /// Deletes every file whose last write is older than the given number of months. For example,
    /// with months = 3, a file last written four months ago is removed. GetFiles is outside the
    /// try, so a missing directory throws to the caller, while any error inside the loop silently
    /// stops pruning.
    /// </summary>
    private static void Prune(string logdir, int months)
    {
        string[] files = Directory.GetFiles(logdir);
        try
        {
            foreach (string filename in files)
            {
                FileInfo fi = new FileInfo(filename);
                if (fi.LastWriteTime < DateTime.Now.AddMonths(months * -1))
                {
                    fi.Delete();
                }
            }
        }
        catch { }
    }

    /// <summary>
    /// Reads only today's file and returns an empty list if it is absent. For count 10 on a
    /// 5000-byte file it seeks to 4350 and returns the lines after the first one read. The first
    /// line read is dropped even when reading starts at offset 0, and the number of lines returned
    /// may differ from count.
    /// </summary>
    public static List<string> GetEndOfLog(int count)
    {
        bool skipfirst = false;
        List<string> results = new List<string>();
        string filepath = Path.Combine(_logFilePath, _logName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
        if (File.Exists(filepath))
        {
            // ReadWrite sharing lets this open the file while the writer still holds it.
            using (FileStream fs = new FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
            {
                // tends to be less that 65 chars per line. So look back in the file that distance and we'll be close to the last 'count' lines.
                var seekspot = fs.Length - (count * 65);
                if (seekspot < 0) seekspot = 0;
                fs.Seek(seekspot, SeekOrigin.Begin);
                // reopen the file as a stream reader
                using (StreamReader sr = new StreamReader(fs, Encoding.Default))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        // if we are starting in do not do the first line. it's likely fragmented.
                        if (skipfirst) results.Add(line);
                        skipfirst = true;
                    }
                }
            }
        }
        return results;
    }

    static void LogWatchTask()
    {
        while (!ConfigData.CancelToken.IsCancellationRequested && _enabled)
        {
            if ((_logThread == null) || ((_logThread != null) && !_logThread.IsAlive))
            {
                // initialize the queue
                lock (_logFifoLock) _logFifo = new Queue<LogMsg>(_logDepth);
                _logThread = new Thread(LoggingTask);
                _logThread.IsBackground = true;
                _logThread.Start();
                // Queued after the new queue is assigned, so this becomes the new writer's first
                // message.
                WriteLog(-1, "Logger Started with a Queue Depth of " + _logDepth.ToString());
            }
            Thread.Sleep(2000);
        }
    }

    /// <summary>
    /// Exits after the first write error. The watch thread then starts a replacement with a fresh
    /// queue, so anything still queued is lost.
    /// </summary>
    static void LoggingTask()
    {
        bool taskdone = false;
        Prune(_logFilePath, _logLife);
        while (!ConfigData.CancelToken.IsCancellationRequested && (!taskdone && _enabled))
        {
            _logTrigger.Wait(1000);
            Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Status, ConfigData.GetBotStatusJson());
            while (_logFifo.Count > 0)
            {
                try
                {
                    // if no file already, create one, otherwise open it for append
                    string fname = Path.Combine(_logFilePath, _logName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
                    // A missing file means a new day, or that the file was deleted. The old writer
                    // is closed and the directory is pruned first.
                    if (!File.Exists(fname))
                    {
                        if (_log != null) _log.Close();
                        Prune(_logFilePath, _logLife);
                        _log = File.CreateText(fname);
                    }
                    else
                    {
                        if (_log == null) _log = File.AppendText(fname);
                    }

                    // get log message, pop it and write it.
                    LogMsg lm;
                    lock (_logFifoLock) lm = _logFifo.Dequeue();

                    string header = "Main - " + lm.msg;
                    // A negative slot, such as the -1 used by the watch thread, is labelled Main.
                    if (lm.slot >= 0)
                        header = "Slot# " + lm.slot.ToString() + " - " + lm.msg;
                    // For slot 2 and message "x" this gives a line like "yyyy-MM-dd HH:mm:ss UTC -
                    // Slot# 2 - x".
                    CompleteMessage = lm.timestamp.ToString("yyyy-MM-dd HH:mm:ss") + " UTC - " + header;
                    _log.Write(CompleteMessage + "\r\n");

                    Utils.WebSocketService.PushDataToWebSocketServer(Utils.WebSocketTagType.Logs, CompleteMessage);


                    // flush the buffer to make sure it all gets written regardless of the time
                    _log.Flush();
                }
                catch (Exception ex)
                {
                    // The writer may be null or broken at this point, so every write and close is
                    // wrapped and any failure is ignored.
                    try
                    {
                        _log.Write(DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") + " UTC - Logger Queue Overflow!\r\n");
                        _log.Write(DateTime.Now.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") + " UTC - Logger Queue Error " + ex.Message + ex.StackTrace + "\r\n");
                        _log.Flush();
                    }
                    catch { }
                    try { if (_log != null) _log.Close(); } catch { }
                    _log = null;
                    taskdone = true;
                }
            }
        }
    }

    public static void WriteLog(int s, string msg)
    {
        if (_enabled)
        {
            try
            {
                LogMsg lm = new LogMsg();
                lm.slot = s;
                lm.timestamp = DateTime.UtcNow;
                lm.msg = msg;
                lock (_logFifoLock) _logFifo.Enqueue(lm);
                // Released after the enqueue so the woken writer finds the message.
                _logTrigger.Release();
            }
            catch { }
        }
    }
}
