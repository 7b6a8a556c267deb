/*
 * Error details for an error page, all kept as strings.
 */
namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class ErrorViewModel
    {
        public string RequestId { get; set; }
        /// <summary>
        /// True only when RequestId is neither null nor empty, so a blank id is never shown.
        /// </summary>
        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
        public string ErrorPath { get; set; }
        public string ErrorType { get; set; }
        public string ErrorFile { get; set; }
        public string ErrorLine { get; set; }
        public string ErrorCodetext { get; set; }
        public string ErrorMessage { get; set; }
    }
    #endregion
}
