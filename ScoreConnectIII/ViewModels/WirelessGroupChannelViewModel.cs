/*
 * Wireless group, channel and antenna choice; Group may be null.
 */
namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class WirelessGroupChannelViewModel
    {
        public int? Group { get; set; }
        public int Channel { get; set; }
        public bool ExternalAntenna { get; set; }
    }
    #endregion
}
