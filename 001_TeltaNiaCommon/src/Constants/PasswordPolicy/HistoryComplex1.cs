namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the complexhistory of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum HistoryComplex1
    {
        /// <summary>
        /// Undefined takes value 0; reuse is limited by count of passwords and by days as two
        /// separate keys.
        /// </summary>
        Undefined,
        MinimumPasswordsBeforeReuse,
        MinimumDaysBeforeReuse
    }
}
