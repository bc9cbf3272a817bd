/*
 * Declares the untyped, fully settable view of a cached configuration item that
 * GlobalConfigItem<T> implements, exposing its value as object alongside status, timestamps,
 * lifetime and counters.
 */
using System;

namespace TeltaNia.Common.ConfigManager
{
    /// <summary>
    /// Untyped view of a cached configuration item
    /// </summary>
    internal interface IGlobalConfigItem
    {
        object Value { get; set; }
        ConfigItemStatus Status { get; set; }
        DateTime TimeCreated { get; set; }
        DateTime TimeUpdated { get; set; }
        DateTime TimeRead { get; set; }
        DateTime TimeExpire { get; set; }
        int Lifetime { get; set; }
        int CountRead { get; set; }
        int CountUpdate { get; set; }
    }
}
