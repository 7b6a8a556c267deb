/*
 * A header, a list of instruction lines and a message for wireless setup.
 */
using System.Collections.Generic;

namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class WirelessInstructionsViewModel
    {
        public string Header { get; set; }
        public List<string> InstructionList { get; set; }
        public string Messsage { get; set; }
    }
    #endregion
}
