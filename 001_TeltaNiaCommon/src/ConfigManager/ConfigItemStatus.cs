namespace TeltaNia.Common.ConfigManager
{
    /// <summary>
    /// State of a configuration item kept in the configuration cache
    /// </summary>
    public enum ConfigItemStatus
    {
        /// <summary>
        /// Status of a cached value read from the store.
        /// </summary>
        Found = 0,
        /// <summary>
        /// Marks a key that is missing from the store.
        /// </summary>
        NotFound = 1,
        /// <summary>
        /// Not set anywhere in this code.
        /// </summary>
        Expired = 2,
        /// <summary>
        /// Not set anywhere in this code.
        /// </summary>
        Error = 3
    }
}
