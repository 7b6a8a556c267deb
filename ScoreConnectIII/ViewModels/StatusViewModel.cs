/*
 * Status page values, each held as a string rather than a typed state.
 */
namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class StatusViewModel
    {
        public string BotConfigurationInProgress { get; set; }
        public string Data { get; set; }
        public string LocalConnection { get; set; }
        public string ConnectionToCloud { get; set; }
        public string ScoreBoardData { get; set; }
    }
    #endregion
}
