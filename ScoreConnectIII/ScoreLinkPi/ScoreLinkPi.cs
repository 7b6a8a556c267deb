/*
 * Reports board health and network details as strings, and drives two GPIO output lines.
 * InitGpioPins must run before SetPicToCommandMode or OutPicCommandMode, because those write
 * through static controllers that stay null until it runs. UpdateEthernetNicInfo fills three
 * static strings that the three NIC getters only read, so they return empty until it has been
 * called. Each statistics method runs one shell command through bash, parses its standard output,
 * and returns an empty string unless IsHardWareScoreLinkPi passes; GetScoreLinkPlusStatistics
 * gathers four of them into an indented JSON object.
 */
using System.Runtime.InteropServices;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System;
using System.Device.Gpio;
using System.Threading;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace ScoreLinkPi
{
    public class ScoreLinkPi
    {

        private const string CPU_ARCHITECTURE = "Arm";
        private const string MACHINE_NAME_BEFORE_PRODUCTION_FINISHED = "raspberrypi";
        private const string FIRST_3_LETTERS_OF_PRODUCTION_NAME_LOWERC = "bot";
        /// <summary>
        /// Static but not const; nothing shown here assigns it, so GetPiBotNumber always returns
        /// the initial value.
        /// </summary>
        private static int _piBotNumber = 14; //represents 13 or 14, max bot number in foosbal table
        private const int RESET_PIN = 25; // switch of reset button is connected to connector 26 on PCB (identical to connector 37 on Pi3)
        private const int COMMAND_MODE_PIN = 23; // led for command reset is connected to connector 16 on PCB (identical to connector 23 on Pi3)

        //External API!!!
        public static GpioController CommandModePinController;
        public static GpioController ResetPinController;
        /// <summary>
        /// Uses two separate controllers, each owning one pin; both pins are opened as outputs and
        /// driven high, so neither signal is active after start-up.
        /// </summary>
        public static void InitGpioPins()
        {
            CommandModePinController = new GpioController();
            ResetPinController = new GpioController();

            CommandModePinController.OpenPin(COMMAND_MODE_PIN, PinMode.Output);
            CommandModePinController.Write(COMMAND_MODE_PIN, PinValue.High); //out of command mode
            ResetPinController.OpenPin(RESET_PIN, PinMode.Output);
            ResetPinController.Write(RESET_PIN, PinValue.High); //act signal low
        }

        public static void SetPicToCommandMode()
        {
            // Drives the line low, then blocks the calling thread for 50 ms, so the caller
            // continues only after the line has been low that long.
            CommandModePinController.Write(COMMAND_MODE_PIN, PinValue.Low);
            Thread.Sleep(50);
        }
        public static void OutPicCommandMode()
        {
            // Restores the high level set in InitGpioPins, without any delay.
            CommandModePinController.Write(COMMAND_MODE_PIN, PinValue.High);
        }
        public static int GetPiBotNumber()
        {
            return _piBotNumber;
        }
        private static string _ethMacAddress = "";
        private static string _ethIpAddress = "";
        private static string _ethDescription = "";
        public static void UpdateEthernetNicInfo()
        {
            // The loop does not stop at the first match, so with several up Ethernet interfaces
            // the last one's MAC and type win. The IP is replaced only when an interface has an
            // IPv4 address, so it can come from a different interface. If nothing matches, values
            // from an earlier call are kept.
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    _ethMacAddress = nic.GetPhysicalAddress().ToString();
                    // Stores the interface type name, so this is always "Ethernet" once set.
                    _ethDescription = nic.NetworkInterfaceType.ToString();
                    IPInterfaceProperties properties = nic.GetIPProperties();
                    foreach (UnicastIPAddressInformation ip in properties.UnicastAddresses)
                    {
                        // Takes only the first IPv4 address and skips IPv6 entries.
                        if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            _ethIpAddress = ip.Address.ToString();
                            break;
                        }
                    }
                }
            }
        }
        public static string GetMacAdressFromEthernetNic()
        {
            return _ethMacAddress;
        }
        public static string GetIpAdressFromEthernetNic()
        {
            return _ethIpAddress;
        }
        public static string GetDescriptionEthernetNic()
        {
            return _ethDescription;
        }
        //return the cpu temp in degrees C
        public static string GetCPUTemp()
        {
            string cpuTemp = "";
            // On other hardware no process starts and the empty string is returned.
            if (IsHardWareScoreLinkPi() == true)
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "/bin/bash",
                        Arguments = "-c \"vcgencmd measure_temp\"",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                    }
                };
                p.Start();
                // ReadToEnd blocks until the command closes its output.
                cpuTemp = p.StandardOutput.ReadToEnd();
                if (cpuTemp.Contains('='))
                {
                    // Keeps only digits and dots, e.g. "temp=48.3'C" becomes "48.3". Output
                    // without '=' is returned unchanged.
                    cpuTemp = Regex.Replace(cpuTemp, @"[^0-9.]+", "");
                }
            }
            return cpuTemp;
        }

        /// <summary>
        /// Returns the RAM used in the format Used/Total
        /// </summary>
        public static string GetUsedRAM()
        {
            string ram = "";
            if (IsHardWareScoreLinkPi() == true)
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "/bin/bash",
                        Arguments = "-c \"free -h  | grep ^Mem | tr -s ' '\"",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                    }
                };
                p.Start();
                ram = p.StandardOutput.ReadToEnd();
                // tr -s squeezes the runs of spaces, so splitting on single spaces gives fields in
                // fixed positions: "Mem: 3.7Gi 512Mi ..." splits into ["Mem:", "3.7Gi", "512Mi",
                // ...].
                if (ram.Contains("Mem"))
                {
                    var ramArray = ram.Split(" ");
                    // Index 2 is used and index 1 is total, so the example gives "512Mi/3.7Gi".
                    // The trailing newline only affects later fields.
                    ram = ramArray[2] + "/" + ramArray[1]; //used/total
                }
            }
            return ram;
        }

        /// <summary>
        /// Returns the string value of CPU Frequency in Hz or natural multiples of it (KHz, MHz, etc)
        /// </summary>
        public static string GetCPUFrequency()
        {
            string cpuFreq = "";
            if (IsHardWareScoreLinkPi() == true)
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "/bin/bash",
                        Arguments = "-c \"vcgencmd measure_clock arm\"",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                    }
                };
                p.Start();
                cpuFreq = p.StandardOutput.ReadToEnd();
                if (cpuFreq.Contains('='))
                {
                    double resultInHz = Convert.ToDouble(cpuFreq.Split("=", StringSplitOptions.None)[1]);
                    double mhz = resultInHz / 1000000;
                    // Example: 1500000000 Hz gives 1500 MHz, which is above 1000, so the result is
                    // "1.5 GHz". 700000000 Hz gives "700 MHz." with a trailing period, and exactly
                    // 1000 MHz also takes this branch.
                    if (mhz > 1000)
                    {
                        cpuFreq = (mhz / 1000).ToString("0.###") + " GHz";
                    }
                    else
                    {
                        cpuFreq = (mhz).ToString("0.##") + " MHz.";
                    }
                }
            }
            return cpuFreq;
        }

        public static string GetCPULoadHistory()
        {
            string uptime = "";
            if (IsHardWareScoreLinkPi() == true)
            {
                Process p = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName = "/bin/bash",
                        Arguments = "-c \"uptime\"",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                        CreateNoWindow = true,
                    }
                };
                p.Start();
                uptime = p.StandardOutput.ReadToEnd();
                if (uptime.Contains("average:"))
                {
                    // Keeps the three load averages, e.g. "... load average: 0.15, 0.10, 0.05\n"
                    // becomes "0.15, 0.10, 0.05".
                    uptime = uptime.Split("average: ", StringSplitOptions.None)[1].Replace("\n", "");
                }
            }
            return uptime;
        }

        public static string GetScoreLinkPlusStatistics()
        {
            // Each call starts four shell processes one after another. On other hardware every
            // value is an empty string.
            var res = new Dictionary<string, string>();
            res.Add("CPU Freq.", GetCPUFrequency());
            res.Add("CPU Temp. in °C", GetCPUTemp());
            res.Add("CPU mean load 1, 5, 15 mins", GetCPULoadHistory());
            res.Add("RAM Ussed/Total", GetUsedRAM());
            return JsonConvert.SerializeObject(res, Formatting.Indented,
                                        new JsonSerializerSettings
                                        {
                                            NullValueHandling = NullValueHandling.Ignore
                                        });
        }
        /// <summary>
        /// Returns true if cpu architecture is Arm and machine name corresponds to a ScoreLink board,
        /// because before production finished the name is raspberrypi, and after production it is bot13 or bot14
        /// </summary>
        public static bool IsHardWareScoreLinkPi()
        {
            // The first name must match "raspberrypi" exactly and is case-sensitive. The second
            // test lowercases first, so "Bot13" and "bot14" both pass.
            if (System.Environment.MachineName.ToString().CompareTo(MACHINE_NAME_BEFORE_PRODUCTION_FINISHED) == 0
                || System.Environment.MachineName.ToString().ToLower().StartsWith(FIRST_3_LETTERS_OF_PRODUCTION_NAME_LOWERC, StringComparison.Ordinal))
            {
                // Requires the enum name to be exactly "Arm", so a 64-bit OS reporting Arm64
                // returns false here.
                if (System.Runtime.InteropServices.RuntimeInformation.OSArchitecture.ToString().CompareTo(CPU_ARCHITECTURE) == 0)
                {
                    return true;
                }
            }
            return false;
        }
    }

}
