namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the basics of the password policy
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum Basic
    {
        /// <summary>
        /// Undefined takes value 0, so an unset key never matches a real rule; keep it first.
        /// </summary>
        Undefined,
        MinimumLength,
        MaximumLength,
        /// <summary>
        /// Members carry implicit values by position, so inserting a key in the middle renumbers
        /// every key after it.
        /// </summary>
        MinimumCountOfNumbers,
        MaximumCountOfNumbers,
        MinimumCountOfLetters,
        MaximumCountOfLetters,
        MinimumCountOfLettersLowercase,
        MaximumCountOfLettersLowercase,
        MinimumCountOfLettersUppercase,
        MaximumCountOfLettersUppercase,
        MinimumCountOfSpecial,
        MaximumCountOfSpecial,
        MustStartWithALetter
    }
}
