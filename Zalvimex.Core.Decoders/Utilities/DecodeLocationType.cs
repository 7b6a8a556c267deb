namespace Zalvimex.Core.Decoders.Utilities
{
    /// <summary>
    /// Enum for decode location types
    /// </summary>
    public enum DecodeLocationType
    {
        /// <summary>
        /// Unknown decode location
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Local decode location
        /// </summary>
        Local,

        /// <summary>
        /// Cloud decode location            
        /// </summary>
        Cloud
    }
}
