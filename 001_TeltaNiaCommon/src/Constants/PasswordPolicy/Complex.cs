namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the complex settings of the password policy
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum Complex
    {
        /// <summary>
        /// Undefined takes value 0; the rule keys below get implicit values by position, so new
        /// keys belong at the end.
        /// </summary>
        Undefined,

        /// <summary>
        /// Each character class repeats the same five rules in the same order; the special class
        /// has only the first three.
        /// </summary>
        MaximumCountOfNumbersRepeatedUninterupted,
        MaximumCountOfNumbersRepeatedInTotal,
        MaximumCountOfNumbersUninterupted,
        MaximumCountOfNumbersInSequence,
        /// <summary>
        /// Members ending in 2 are separate keys with their own implicit values, not aliases of the
        /// member above.
        /// </summary>
        MaximumCountOfNumbersInSequence2,

        MaximumCountOfLettersRepeatedUninterupted,
        MaximumCountOfLettersRepeatedInTotal,
        MaximumCountOfLettersUninterupted,
        MaximumCountOfLettersInSequence,
        MaximumCountOfLettersInSequence2,

        MaximumCountOfLettersLowercaseRepeatedUninterupted,
        MaximumCountOfLettersLowercaseRepeatedInTotal,
        MaximumCountOfLettersLowercaseUninterupted,
        MaximumCountOfLettersLowercaseInSequence,
        MaximumCountOfLettersLowercaseInSequence2,

        MaximumCountOfLettersUppercaseRepeatedUninterupted,
        MaximumCountOfLettersUppercaseRepeatedInTotal,
        MaximumCountOfLettersUppercaseUninterupted,
        MaximumCountOfLettersUppercaseInSequence,
        MaximumCountOfLettersUppercaseInSequence2,

        /// <summary>
        /// The special class lacks the two sequence rules, so the per-class blocks are not equal in
        /// length.
        /// </summary>
        MaximumCountOfSpecialRepeatedUninterupted,
        MaximumCountOfSpecialRepeatedInTotal,
        MaximumCountOfSpecialUninterupted
    }
}
