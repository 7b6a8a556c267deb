/*
 * Static accessors expose settings held in configuration objects. Each class keeps one object in a
 * public static field, and its properties read straight through to it. That field must be set
 * before any property is read, or the read throws NullReferenceException.
 */
namespace Credentials
{
    public static class ScoreLinkII
    {
        /// <summary>
        /// The type is qualified with Configurations because this static class has the same name as
        /// the settings type it holds.
        /// </summary>
        public static Configurations.ScoreLinkII? ScoreLinkIIConf;
        public static string user { get { return ScoreLinkIIConf.User; } }
        public static string password { get { return ScoreLinkIIConf.Password; } }
    }
    public static class ScoreLink
    {
        public static Configurations.ScoreLink? ScoreLinkConf;
        public static string xPico_Password { get { return ScoreLinkConf.XpicoPassword; } }
    }
    public static class WebUpdate
    {
        public static Configurations.WebUpdate? WebUpdateConf;
        public static string url { get { return WebUpdateConf.Url; } }
        public static string user { get { return WebUpdateConf.User; } }
        public static string password { get { return WebUpdateConf.Password; } }
    }
    public static class Cloud
    {
        public static Configurations.Cloud? CloudConf;
        public static string BOTServer_Address { get { return CloudConf.BotServerAddress; } }
        public static string BackupServer_Address { get { return CloudConf.BackupServerAddress; } }
        public static string ControlServer_Address { get { return CloudConf.ControlServerAddress; } }
        public static string xPico_update_address { get { return CloudConf.XpicoUpdateAddress; } }
    }
}
