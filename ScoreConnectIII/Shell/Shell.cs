using System.Diagnostics;
using System.Timers;

namespace Shell
{
    public class Shell
    {
        /// <summary>
        /// Shared with Timer_Elapsed so the timer callback can kill the current run; the lock below
        /// keeps one run at a time using these fields.
        /// </summary>
        private static System.Diagnostics.Process process;
        private static System.Timers.Timer timer;
        private static readonly object shelllock = new();
        public static string Bash(string cmd)
        {
            // Uses a default timeout of 5000 ms.
            return Bash(cmd, 5000);
        }
        public static string Bash(string cmd, int timeout)
        {
            string output;

            //防止大量线程占用cpu过多资源，加锁限制线程数量
            lock (shelllock)
            {
                try
                {
                    //实例一个Process类，启动一个独立进程
                    process = new Process ();

                    //ProcessStartInfo类指定要启动的程序和相关操作
                    System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo();
                    start.FileName = @"/bin/bash";  // 指定需要执行的系统文件 
                    start.Arguments = string.Format("-c \"{0}\"", cmd);   // 执行参数
                    start.RedirectStandardOutput = true;  // 定向输出流
                    start.UseShellExecute = false;
                    start.CreateNoWindow = true;
                    start.ErrorDialog = false;
                    start.RedirectStandardError = true;
                    start.RedirectStandardInput = true;
                    process.StartInfo = start;

                    //设置超时->timeout
                    timer = new System.Timers.Timer(timeout);
                    timer.Elapsed += Timer_Elapsed;
                    timer.Enabled = true;
                    process.Start();
                    // Reads stderr asynchronously without a handler, so that stream is drained but
                    // its text is never returned.
                    process.BeginErrorReadLine();
                    output = process.StandardOutput.ReadToEnd();
                    // After stdout ends, waits up to another full timeout for the process to exit.
                    process.WaitForExit(timeout);
                    timer.Enabled = false;
                    return output;
                }
                catch
                {
                    // Any exception during start or reading yields an empty string.
                    output = "";
                    return output;
                }
            }
        }

        private static void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Enabled = false;
            try
            {
                // Kills the process and its descendants; errors, such as the process having
                // already exited, are ignored.
                process.Kill(true);
            }
            catch
            {
            }
        }
    }
}
