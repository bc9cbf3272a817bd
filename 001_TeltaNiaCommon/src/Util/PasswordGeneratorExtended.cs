using TeltaNia.Common.Config;
using TeltaNia.Common.Constants;

namespace TeltaNia.Common.Util
{   /// <summary>
    /// PasswordGeneratorExtended Class helps generate a password that meets a minimum requirement of upper case letter, lower case, number or non-alphanumeric characters. The number of occurance can be adjusted and reset. The output can also be prefixed or post-fixed with a configured string.
    /// </summary>
    public class PasswordGeneratorExtended : PasswordGenerator
    {
        /// <summary>
        ///[This is the first constructor] Calls the alternate constructor below, but passes all of the CharacterGroups as enabled.
        /// </summary>
        public PasswordGeneratorExtended() : this(PasswordGenerator.CharacterGroups.Lowercase | PasswordGenerator.CharacterGroups.Numeric | PasswordGenerator.CharacterGroups.NonAlphaNumeric | PasswordGenerator.CharacterGroups.Uppercase)
        {
        }
        /// <summary>
        /// [This is the Alternative Password Constructor.] Reads the length, valid characters, minimum counts, prefix and postfix from configuration. Allows the engineer to set only which of the CharacterGroups do they want enabled (like if you don't want to include Uppercase letters)
        /// </summary>
        /// <param name="_CharacterGroups">[ENUM] This is the selection of which characters to include in the random password generation, can be many-to-one (Uppercase, Lowercase, NonAlphaNumeric, Numeric). Use the vertical bar symbol, to revise the concatenate list (Uppercase | Lowercase | NonAlphaNumeric | Numeric)</param>
        public PasswordGeneratorExtended(PasswordGenerator.CharacterGroups _CharacterGroups)
        {
            // All values come from configuration each time an instance is created.
            this.Length = DalneNorBackend.AdPasswordResetRandomPasswordLength.Value();
            EnumWrapper<PasswordGenerator.CharacterGroups> opts = _CharacterGroups;

            // A group not in the flags keeps the base class defaults.
            if (opts.HasFlag(PasswordGenerator.CharacterGroups.Lowercase))
            {
                // A minimum is applied only when the group has characters and a positive minimum;
                // otherwise the characters are still set but the minimum is 0.
                if (!string.IsNullOrEmpty(DalneNorBackend.AdPasswordResetRandomPasswordValidLowercaseCharacters.Value()) && DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfLowercase.Value() > 0)
                {
                    this.ValidLowercaseCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidLowercaseCharacters.Value();
                    this.MinimumNumberOfLowercase = DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfLowercase.Value();
                }
                else
                {
                    this.ValidLowercaseCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidLowercaseCharacters.Value();
                    this.MinimumNumberOfLowercase = 0;
                }
            }
            if (opts.HasFlag(PasswordGenerator.CharacterGroups.NonAlphaNumeric))
            {
                if (!string.IsNullOrEmpty(DalneNorBackend.AdPasswordResetRandomPasswordValidNonAlphaCharacters.Value()) && DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfNonAlpha.Value() > 0)
                {
                    this.ValidNonAlphaCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidNonAlphaCharacters.Value();
                    this.MinimumNumberOfNonAlpha = DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfNonAlpha.Value();
                }
                else
                {
                    this.ValidNonAlphaCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidNonAlphaCharacters.Value();
                    this.MinimumNumberOfNonAlpha = 0;
                }
            }
            if (opts.HasFlag(PasswordGenerator.CharacterGroups.Numeric))
            {
                if (!string.IsNullOrEmpty(DalneNorBackend.AdPasswordResetRandomPasswordValidNumericCharacters.Value()) && DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfNumeric.Value() > 0)
                {
                    this.ValidNumericCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidNumericCharacters.Value();
                    this.MinimumNumberOfNumeric = DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfNumeric.Value();
                }
                else
                {
                    this.ValidNumericCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidNumericCharacters.Value();
                    this.MinimumNumberOfNumeric = 0;
                }
            }
            if (opts.HasFlag(PasswordGenerator.CharacterGroups.Uppercase))
            {
                if (!string.IsNullOrEmpty(DalneNorBackend.AdPasswordResetRandomPasswordValidUppercaseCharacters.Value()) && DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfUppercase.Value() > 0)
                {
                    this.ValidUppercaseCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidUppercaseCharacters.Value();
                    this.MinimumNumberOfUppercase = DalneNorBackend.AdPasswordResetRandomPasswordMinimumNumberOfUppercase.Value();
                }
                else
                {
                    this.ValidUppercaseCharacters = DalneNorBackend.AdPasswordResetRandomPasswordValidUppercaseCharacters.Value();
                    this.MinimumNumberOfUppercase = 0;
                }
            }

            // Prefix and postfix are read regardless of the chosen groups.
            this.Postfix = DalneNorBackend.AdPasswordResetRandomPasswordPostfix.Value();
            this.Prefix = DalneNorBackend.AdPasswordResetRandomPasswordPrefix.Value();
        }


    }
}
