/*
 * Root settings object with one nullable section for each of the static accessor classes.
 */
namespace Credentials.Configurations
{
    public class CredentialsConfiguration
    {
        public ScoreLinkII? ScoreLinkII { set; get; }
        public ScoreLink? ScoreLink { set; get; }
        public Cloud? Cloud { set; get; }
        public WebUpdate? WebUpdate { set; get; }
    }
}
