namespace TeltaNia.Common.Constants.PasswordPolicy
{
    public class CharacterClasses
    {
        /// <summary>
        /// Full alphabets, unlike the reduced sets in DalneNorBackend.
        /// </summary>
        public const string UppercaseCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        public const string LowercaseCharacters = "abcdefghijklmnopqrstuvwxyz";
        public const string NumericCharacters = "0123456789";
        /// <summary>
        /// Includes '§', '¤', '½' and '£', which are outside ASCII.
        /// </summary>
        public const string SpecialCharacters = "§!\"#¤%&/()=?`½@£${[]}+|^~*'-_:.;,<>\\";
    }
}
