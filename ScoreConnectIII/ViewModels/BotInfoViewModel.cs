/*
 * View-model data for the bot information page: a bot information model, a vendor sport record and
 * a version string.
 */
using Zalvimex.Core.Entities.DataAccessObjects;
using ScoreConnectIII.Models;

namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class BotInfoViewModel
    {
        public BotInformationModel BotInformation { get; set; }
        public VendorSportDao DecoderInfo { get; set; }
        public string CurrentSCIIIVersion { get; set; }
    }
    #endregion
}
