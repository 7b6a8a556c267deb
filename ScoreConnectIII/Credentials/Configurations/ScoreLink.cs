/*
 * Holds the password that ScoreLink.xPico_Password reads through.
 */
namespace Credentials.Configurations
{
    public class ScoreLink
    {
        public string? XpicoPassword { set; get; }
    }
}
