/*
 * Server address settings and the xPico update address, read through the static Cloud accessors.
 */
namespace Credentials.Configurations
{
    public class Cloud
    {
        public string? BotServerAddress { set; get; }
        public string? BackupServerAddress { set; get; }
        public string? ControlServerAddress { set; get; }
        public string? XpicoUpdateAddress { set; get; }
    }
}
