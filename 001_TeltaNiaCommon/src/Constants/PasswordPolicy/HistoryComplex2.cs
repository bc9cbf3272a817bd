namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the complex history of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum HistoryComplex2
    {
        /// <summary>
        /// Undefined takes value 0; these keys pair each comparison with previous and with older
        /// passwords.
        /// </summary>
        Undefined,
        /// <summary>
        /// Variance keys come in case-sensitive and case-insensitive pairs, each also with a
        /// DropEnding variant.
        /// </summary>
        MinimumCharacterVarianceCaseSensitiveFromPreviousPassword,
        MinimumCharacterVarianceCaseSensitiveFromOlderPasswords,
        MinimumCharacterVarianceCaseInsensitiveFromPreviousPassword,
        MinimumCharacterVarianceCaseInsensitiveFromOlderPasswords,
        MinimumCharacterVarianceCaseSensitiveDropEndingFromPreviousPassword,
        MinimumCharacterVarianceCaseSensitiveDropEndingFromOlderPasswords,
        MinimumCharacterVarianceCaseInsensitiveDropEndingFromPreviousPassword,
        MinimumCharacterVarianceCaseInsensitiveDropEndingFromOlderPasswords,
        /// <summary>
        /// Sequence reuse keys follow the same sensitive/insensitive and previous/older pattern as
        /// the variance keys.
        /// </summary>
        MaximumCharacterSequenceReuseCaseSensitiveFromPreviousPassword,
        MaximumCharacterSequenceReuseCaseSensitiveFromOlderPasswords,
        MaximumCharacterSequenceReuseCaseInsensitiveFromPreviousPassword,
        MaximumCharacterSequenceReuseCaseInsensitiveFromOlderPasswords,
        MinimumLengthVariatyFromPreviousPassword
    }
}
