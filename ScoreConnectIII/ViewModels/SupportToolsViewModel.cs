/*
 * Settings for the support tools page, with a fixed map of option ids to labels.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace ScoreConnectIII.ViewModels
{
    #region public class
    public class SupportToolsViewModel
    {
        public const int NONE = 0;
        public const int EMULATE_MODE = 1;

        /// <summary>
        /// The label map is static and immutable, so every instance shares the same entries and
        /// none can change them. OptionId set to 1 matches the "Emulate" entry.
        /// </summary>
        public static readonly ImmutableDictionary<int, string> Options = new Dictionary<int, string>
        {
            { NONE, "None" },
            { EMULATE_MODE, "Emulate" }
        }.ToImmutableDictionary();

        public int MaxCaptureRecordingTime { get; set; }
        public double MaxCaptureRecordingSize { get; set; }
        public int OptionId { get; set; }
        public bool IsCloudMode { get; set; }
    }
    #endregion
}
