/*
 * Form state for editing a scoreboard. Vendors, vendor sports, connection types and bots are each
 * held as int-to-string dictionaries, with separate int properties for the selected values. Team
 * names, a swap flag, bot online state, cloud mode and an error-display flag sit beside them.
 */
using System.Collections.Generic;

namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class EditScoreBoardViewModel
    {
        public Dictionary<int, string> Vendors { get; set; }
        public int SelectedVendor { get; set; }
        public Dictionary<int, string> VendorSports { get; set; }
        public int SelectedVendorSport { get; set; }
        public Dictionary<int, string> ConnectionTypes { get; set; }
        public int SelectedConnectionType { get; set; }
        public int SelectedDeviceId { get; set; }
        public bool IsBotOnline { get; set; }
        public Dictionary<int, string> BotsList { get; set; }
        public string HomeName { get; set; }
        public string VisitorName { get; set; }
        public bool ShowAfterSubmitErrorMessage { get; set; }
        public bool CloudModeConfig { get; set; }
        public bool SwapTeamInformation { get; set; }
    }
    #endregion
}
