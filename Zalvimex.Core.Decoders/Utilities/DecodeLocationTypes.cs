namespace Zalvimex.Core.Decoders.Utilities
{
    /// <summary>
    /// Extension methods for DecodeLocationType.
    /// </summary>
    public static class DecodeLocationTypes
    {
        /// <summary>
        /// Indicates local decode location.
        /// </summary>
        public const string DECODE_LOCAL_LOCATION = "Local";

        /// <summary>
        /// Indicates cloud decode location.
        /// </summary>
        public const string DECODE_CLOUD_LOCATION = "Cloud";

        /// <summary>
        /// Indicates unknown decode location.
        /// </summary>
        public const string DECODE_UNKNOWN_LOCATION = "Unknown";

        /// <summary>
        /// Converts the decode location to its string form.
        /// </summary>
        /// <param name="value">The DecodeLocationType</param>
        /// <returns>A string with the corresponding decode location of the value passed in.</returns>
        public static string ToDecodeLocationString(this DecodeLocationType value)
        {
            // Unknown and any value not listed here both map to "Unknown", so the result is never
            // null.
            switch (value)
            {
                case DecodeLocationType.Local:
                    return DECODE_LOCAL_LOCATION;
                case DecodeLocationType.Cloud:
                    return DECODE_CLOUD_LOCATION;
                case DecodeLocationType.Unknown:
                default:
                    return DECODE_UNKNOWN_LOCATION;
            }
        }
    }
}
