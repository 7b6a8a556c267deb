using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Utils;
using UtilDebug = Util.Debug;

public class TwoFortyUpdateCheck
{
    private const int UPDATE_CHECKS_DELAY_IN_MS = 5000;
    private const int UPDATE_CHECKS_MAX = 60;

    public static bool Check(double ver, ConfigData.Parms prms)
    {
        bool ret = false;

        // Runs only when the reported version is below the bundled one and the bundled file
        // exists; otherwise returns false without touching the device.
        if (ver < ConfigData.firmware.twoforty_version)
        {
            string fullpath = Path.Combine(AppContext.BaseDirectory, "www", "Update", ConfigData.firmware.twoforty_file);
            if (File.Exists(fullpath))
            {
                // Argument order is address, nic, file name; ProgramTask unpacks by these
                // positions.
                object[] arg = { prms.scorelink_address, prms.scorelink_nic, Path.GetFileName(fullpath) };

                ConfigData.settings.updating = true;

                // The three calls run in order and short-circuit: settings are saved only after
                // the server change succeeds, and reboot only after the save; any failure skips
                // the update and clears the updating flag.
                if (
                    ScoreLinkII.IsValid(ScoreLinkII.WebCall(prms.scorelink_address, ScoreLinkII.SetPrimaryServer(
                            Credentials.Cloud.BOTServer_Address, 1402, Credentials.Cloud.BackupServer_Address, 1402))) &&
                    ScoreLinkII.IsValid(ScoreLinkII.WebCall(prms.scorelink_address, JsonConvert.SerializeObject(new ScoreLinkII.SaveSettings()))) &&
                    ScoreLinkII.IsRebooting(ScoreLinkII.WebCall(prms.scorelink_address, ScoreLinkII.Reboot())))
                {
                    // Gives the rebooting device time to come back before the update request is
                    // sent.
                    Thread.Sleep(UPDATE_CHECKS_DELAY_IN_MS);
                    Thread thread = new Thread(ProgramTask);
                    thread.IsBackground = true;
                    thread.Start(arg);

                    // Blocks the caller until the update thread ends: when the device reports
                    // completion, or after UPDATE_CHECKS_MAX checks.
                    while (thread.IsAlive) { Thread.Sleep(1000); }


                    ConfigData.settings.updating = false;
                    ret = true;
                }
                else
                {
                    ConfigData.settings.updating = false;
                }
           }
        }

        return ret;
    }

    public static void ProgramTask(object obj)
    {
        object[] MyData = (object[])obj;
        string scorelink_address = (string)MyData[0];
        string scorelink_nic = (string)MyData[1];
        string image = (string)MyData[2];

        string msg = "Updating Network Chip Firmware on ScoreLinkII at " + scorelink_address;
        UtilDebug.Print("Bot Firmware Update", msg);
        WebSocketService.PushDataToWebSocketServer(WebSocketTagType.FirmwareUpdateInfo, msg);
        
        // The device fetches the bundled image from this box's web host, on the NIC it reaches.
        string url = $"http://{scorelink_nic}:{ConfigData.WEBSERVER_RUNNING_PORT}/Update/{image}";
        string request = ScoreLinkII.UpdateFirmware(scorelink_address, "1", url, "0");
        var response = ScoreLinkII.WebCall(scorelink_address, request);
        // A response without the in-progress marker is not treated as failure; polling still
        // follows.
        if (response.Contains(ScoreLinkII.UpdStat.inProgress))
        {
            msg = "Network Chip firmware update started";
            UtilDebug.Print("Bot Firmware Update", msg);
            WebSocketService.PushDataToWebSocketServer(WebSocketTagType.FirmwareUpdateInfo, msg);
        }

        Thread.Sleep(UPDATE_CHECKS_DELAY_IN_MS);

        int counter = 1;

        // Polls every 5 seconds with a counter starting at 1, at most UPDATE_CHECKS_MAX times.
        while (counter <= UPDATE_CHECKS_MAX && !ScoreLinkII.IsUpdateComplete(scorelink_address))
        {
            msg = $"Network Chip firmware update in progress... Status: {counter}";
            UtilDebug.Print("Bot Firmware Update", msg);
            WebSocketService.PushDataToWebSocketServer(WebSocketTagType.FirmwareUpdateInfo, msg);
            Thread.Sleep(UPDATE_CHECKS_DELAY_IN_MS);
            counter++;
        }

        msg = counter <= UPDATE_CHECKS_MAX ? "Network Chip firmware update completed" : "Network Chip firmware update did not complete";
        UtilDebug.Print("Bot Firmware Update", msg);
        WebSocketService.PushDataToWebSocketServer(WebSocketTagType.FirmwareUpdateInfo, msg);
    }
}
