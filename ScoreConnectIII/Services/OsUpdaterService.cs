namespace ScoreConnectIII.Services
{
    public interface IOsUpdaterService
    {
        string UpdateSinglePackage(string package);
    }

    /// <summary>
    /// Upgrades one operating-system package of the box, as the cloud's os_update_package message
    /// asks.
    /// </summary>
    public class OsUpdaterService : IOsUpdaterService
    {
        public string UpdateSinglePackage(string package)
        {
            Util.Debug.Print("Software Update", "Updating OS package " + package);
            var output = Shell.Shell.Bash("sudo apt-get install --only-upgrade -y '" + package.Replace("'", "") + "'", 600000);
            Util.Debug.Print("Software Update", output);
            return output;
        }
    }
}
