namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the breached passwords of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum BreachedPasswords
    {
        /// <summary>
        /// Undefined takes value 0, so an unset key never matches a real rule; keep it first.
        /// </summary>
        Undefined,
        /// <summary>
        /// Only one real key exists here; adding keys after it keeps its value at 1.
        /// </summary>
        MaximumPrevalence
    }
}
