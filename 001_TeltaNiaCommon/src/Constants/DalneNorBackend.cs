/*
 * Holds backend configuration: a log-reference prefix, four character sets for generated
 * passwords, and registry settings for gateway credentials and for the AdPasswordReset random
 * password. Each setting object pairs a key name with a value written in code and the
 * RegistryInfrastructureGateway source. The character-set settings take the constants declared
 * here as their in-code values, so editing a constant changes both.
 */
using TeltaNia.Common.Config;

namespace TeltaNia.Common.Constants
{
    public static class DalneNorBackend
    {
        // Log Identification
        public const string PrefixBackendLogReference = "B-";

        // ValidChars
        public const string ValidUppercaseCharacters = "ABCDEFGHIJKLMNPQRSTUVWXYZ";
        /// <summary>
        /// The uppercase set above has no O, this lowercase set has no l, and the numeric set below
        /// has no 0 or 1; CharacterClasses keeps the full alphabets.
        /// </summary>
        public const string ValidLowercaseCharacters = "abcdefghijkmnopqrstuvwxyz";
        public const string ValidNumericCharacters = "23456789";
        public const string ValidNonAlphaCharacters = "!$#%¤&<>-_*";


        /// <summary>
        /// The field names end in Encrypted, but the key names passed in do not: they are
        /// InfrastructureGateway_Account and InfrastructureGateway_Password.
        /// </summary>
        public static readonly ConfigString InfrastructureGateway_AccountEncrypted = 
            new ConfigString("InfrastructureGateway_Account", "*** InfrastructureGateway_Account ***", ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        public static readonly ConfigString InfrastructureGateway_PasswordEncrypted = 
            new ConfigString("InfrastructureGateway_Password", "**** InfrastructureGateway_Password ***", ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        /// <summary>
        /// Each character-set key differs from its field name only in starting ADPassword rather
        /// than AdPassword, and uses the matching Valid*Characters constant above as its in-code
        /// value.
        /// </summary>
        public static readonly ConfigString AdPasswordResetRandomPasswordValidUppercaseCharacters = 
            new ConfigString("ADPasswordResetRandomPasswordValidUppercaseCharacters", ValidUppercaseCharacters, ConfigBase.ConfigSource.RegistryInfrastructureGateway);
        
        public static readonly ConfigString AdPasswordResetRandomPasswordValidLowercaseCharacters = 
            new ConfigString("ADPasswordResetRandomPasswordValidLowercaseCharacters", ValidLowercaseCharacters, ConfigBase.ConfigSource.RegistryInfrastructureGateway);        
        
        public static readonly ConfigString AdPasswordResetRandomPasswordValidNumericCharacters = 
            new ConfigString("ADPasswordResetRandomPasswordValidNumericCharacters", ValidNumericCharacters, ConfigBase.ConfigSource.RegistryInfrastructureGateway);        
        
        public static readonly ConfigString AdPasswordResetRandomPasswordValidNonAlphaCharacters = 
            new ConfigString("ADPasswordResetRandomPasswordValidNonAlphaCharacters", ValidNonAlphaCharacters, ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        /// <summary>
        /// With the in-code values, the four class minimums below add to 1+1+1+0 = 3 of the 12
        /// characters, leaving 9 positions not claimed by any minimum.
        /// </summary>
        public static readonly ConfigInteger AdPasswordResetRandomPasswordLength =
            new ConfigInteger("ADPasswordResetRandomPasswordLength", 12, ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        public static readonly ConfigInteger AdPasswordResetRandomPasswordMinimumNumberOfUppercase =
           new ConfigInteger("ADPasswordResetRandomPasswordMinimumNumberOfUppercase", 1, ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        public static readonly ConfigInteger AdPasswordResetRandomPasswordMinimumNumberOfLowercase =
            new ConfigInteger("ADPasswordResetRandomPasswordMinimumNumberOfLowercase", 1, ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        public static readonly ConfigInteger AdPasswordResetRandomPasswordMinimumNumberOfNumeric =
            new ConfigInteger("ADPasswordResetRandomPasswordMinimumNumberOfNumeric", 1, ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        /// <summary>
        /// Non-alpha is the only class with an in-code minimum of 0; the other three are 1.
        /// </summary>
        public static readonly ConfigInteger AdPasswordResetRandomPasswordMinimumNumberOfNonAlpha =
            new ConfigInteger("ADPasswordResetRandomPasswordMinimumNumberOfNonAlpha", 0, ConfigBase.ConfigSource.RegistryInfrastructureGateway);

        public static readonly ConfigString AdPasswordResetRandomPasswordPrefix =
            new ConfigString("ADPasswordResetRandomPasswordPrefix", "", ConfigBase.ConfigSource.RegistryInfrastructureGateway);
        
        public static readonly ConfigString AdPasswordResetRandomPasswordPostfix =
            new ConfigString("ADPasswordResetRandomPasswordPostfix", "", ConfigBase.ConfigSource.RegistryInfrastructureGateway);
    }
}
