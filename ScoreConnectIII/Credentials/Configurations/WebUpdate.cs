/*
 * URL, user and password, read through the static WebUpdate accessors.
 */
namespace Credentials.Configurations
{
    public class WebUpdate
    {
        public string? Url { set; get; }
        public string? User { set; get; }
        public string? Password { set; get; }
    }
}
