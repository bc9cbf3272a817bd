namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// No Undefined member here, so EnablePasswordHistoryStorage has value 0 and is the default.
    /// </summary>
    public enum KeyPasswordPolicySettings
    {
        /// <summary>
        /// Decides whether the storage of passwords is enabled or not.
        /// </summary>
        EnablePasswordHistoryStorage,

        /// <summary>
        /// Decides where the password history storage is stored relative to the password policy settings.
        /// </summary>
        PasswordHistoryStorageMode
    }
}
