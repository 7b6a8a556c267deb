/*
 * User name and password, read through the static ScoreLinkII accessors.
 */
namespace Credentials.Configurations
{
    public class ScoreLinkII
    {
        public string? User { set; get; }
        public string? Password { set; get; }
    }
}
