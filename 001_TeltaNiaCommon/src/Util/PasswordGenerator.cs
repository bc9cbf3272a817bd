using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using TeltaNia.Common.Exceptions;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Generates a random password of Length characters with at least the minimum number of
    /// characters from each character group, the rest drawn from all groups' valid characters,
    /// and wraps it in Prefix and Postfix. A group with no valid characters is not used; all
    /// groups start empty, so the groups to use are set by the caller (see PasswordGeneratorExtended).
    /// </summary>
    public class PasswordGenerator
    {
        [Flags]
        public enum CharacterGroups
        {
            None = 0,
            Lowercase = 1,
            Uppercase = 2,
            Numeric = 4,
            NonAlphaNumeric = 8
        }

        public int Length { get; set; } = 12;

        public string ValidLowercaseCharacters { get; set; } = string.Empty;
        public string ValidUppercaseCharacters { get; set; } = string.Empty;
        public string ValidNumericCharacters { get; set; } = string.Empty;
        public string ValidNonAlphaCharacters { get; set; } = string.Empty;

        public int MinimumNumberOfLowercase { get; set; }
        public int MinimumNumberOfUppercase { get; set; }
        public int MinimumNumberOfNumeric { get; set; }
        public int MinimumNumberOfNonAlpha { get; set; }

        public string Prefix { get; set; } = string.Empty;
        public string Postfix { get; set; } = string.Empty;

        public string GetRandomPassword()
        {
            var groups = new[]
            {
                new KeyValuePair<string, int>(ValidLowercaseCharacters ?? "", MinimumNumberOfLowercase),
                new KeyValuePair<string, int>(ValidUppercaseCharacters ?? "", MinimumNumberOfUppercase),
                new KeyValuePair<string, int>(ValidNumericCharacters ?? "", MinimumNumberOfNumeric),
                new KeyValuePair<string, int>(ValidNonAlphaCharacters ?? "", MinimumNumberOfNonAlpha),
            };

            var allCharacters = new StringBuilder();
            var chars = new List<char>(Length);
            using (var rng = RandomNumberGenerator.Create())
            {
                foreach (var group in groups)
                {
                    allCharacters.Append(group.Key);
                    for (int i = 0; i < group.Value && group.Key.Length > 0; i++)
                    {
                        chars.Add(group.Key[Next(rng, group.Key.Length)]);
                    }
                }

                DalneNorAssertException.Assert(allCharacters.Length > 0, "No valid characters for password generation");
                DalneNorAssertException.Assert(chars.Count <= Length, "Password length is less than the sum of the minimum numbers of characters");

                while (chars.Count < Length)
                {
                    chars.Add(allCharacters[Next(rng, allCharacters.Length)]);
                }

                // Shuffle (Fisher-Yates), so the required characters are not at fixed positions.
                for (int i = chars.Count - 1; i > 0; i--)
                {
                    int j = Next(rng, i + 1);
                    char c = chars[i];
                    chars[i] = chars[j];
                    chars[j] = c;
                }
            }

            return (Prefix ?? "") + new string(chars.ToArray()) + (Postfix ?? "");
        }

        /// <summary>
        /// Uniform random number in 0..(_MaxExclusive - 1), by rejection sampling.
        /// </summary>
        private static int Next(RandomNumberGenerator _Rng, int _MaxExclusive)
        {
            var bytes = new byte[4];
            uint limit = uint.MaxValue - (uint)(((ulong)uint.MaxValue + 1) % (uint)_MaxExclusive);
            uint value;
            do
            {
                _Rng.GetBytes(bytes);
                value = BitConverter.ToUInt32(bytes, 0);
            } while (value > limit);
            return (int)(value % (uint)_MaxExclusive);
        }
    }
}
