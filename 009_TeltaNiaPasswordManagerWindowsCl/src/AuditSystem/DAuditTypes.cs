namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    /// <summary>
    /// Log severities of audit entries; callers pass them as text (ToString()).
    /// </summary>
    internal enum DAuditTypes
    {
        Flow,
        Insight,
        Verbose,
        Debug,
        Info,
        Warn,
        Error,
        Permission,
    }

    /// <summary>
    /// Security relevancy status of a Permission entry; other entries use "-".
    /// </summary>
    internal enum DAuditStates
    {
        Allow,
        Deny,
        Uncertain,
        Breach,
    }

    /// <summary>
    /// The decision a handler reaches, in the order the handlers test it (0 = no decision yet;
    /// the Permission entry is written only for a value above Uninitiated).
    /// </summary>
    internal enum PermissionCheckCodes
    {
        Uninitiated = 0,
        Allow = 1,
        Deny = 2,
        UncertainDueToInternalError = 3,
        UncertainDueToValidationFailure = 4,
        Breach = 5,
    }
}
