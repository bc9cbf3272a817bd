/*
 * Shared constants: marker keywords and single-letter prefixes, a minimum date, and the supported
 * language IDs, the only value here read from configuration.
 */
using System;
using TeltaNia.Common.Config;

namespace TeltaNia.Common.Constants
{
    public class GlobalConstants
    {
        public const string NotApplicable = "n/a"; 
        public const string KeywordEncrypted = "Encrypted";
        public const string KeywordPrefixEncrypted = "X";
        public const string KeywordCombined = "Combined";
        public const string KeywordHashed = "Hashed";
        public const string KeywordPrefixHashedAndEncrypted = "Y";
        public const string KeywordPrefixCombined = "C";
        
        public const string KeywordPasswordManagerServer = "PMServer";

        public static readonly DateTime DateTimeMinValue = new DateTime(1900, 1, 1);

        public const string ApplicationHardcodedDefaultLanguageID = "en";
        /// <summary>
        /// Read once at type initialization and split on commas without trimming; the in-code list
        /// has 28 IDs, including en.
        /// </summary>
        public static readonly string[] ApplicationHardcodedSupportedLanguageIDs =
            new ConfigString("Global_Language_SupportedLanguages", "cs,cy-GB,da,de,el,en,es,et,fi,fr,he,hu,id,it,ja,ko,lt,lv,nl,no,pl,pt-BR,pt-PT,ru,sv,th,tr,zh", ConfigBase.ConfigSource.RegistryPasswordManager).Value().Split(',');
    }
}
