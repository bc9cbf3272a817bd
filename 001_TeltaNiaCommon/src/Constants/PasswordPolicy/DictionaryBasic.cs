namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the basic dictionary of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum DictionaryBasic
    {
        /// <summary>
        /// Undefined takes value 0; the forbidden-word keys get implicit values by position, so
        /// reordering shifts them.
        /// </summary>
        Undefined,
        ForbiddenWordsUsername,
        ForbiddenWordsFirstname,
        ForbiddenWordsLastname,
        ForbiddenWordsPhoneNumber,
        ForbiddenWordsMobileNumber,
        ForbiddenWordsEmailUsername,
        ForbiddenWordsEmailDomain,
        /// <summary>
        /// The XXXX and XX suffixes are part of the key names and distinguish four-digit from
        /// two-digit forms.
        /// </summary>
        ForbiddenWordsCurrentYearAsNumberXXXX,
        ForbiddenWordsCurrentYearAsNumberXX,
        ForbiddenWordsCurrentMonthAsMonth,
        ForbiddenWordsCurrentMonthAsMonthAbrevation,
        ForbiddenWordsCurrentMonthAsNumberXX,
        ForbiddenWordsCurrentDayAsDay,
        ForbiddenWordsCurrentDayAsDayAbrevation,
        ForbiddenWordsCurrentDayAsNumberXX,
        ForbiddenWordsUserRepositoryType
    }
}
