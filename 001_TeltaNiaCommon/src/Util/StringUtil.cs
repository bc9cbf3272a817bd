using System;
using System.Linq;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Small string checks shared by the parts.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// True when the text is not null, not empty and not only white space.
        /// </summary>
        public static bool IsValid(string _Text)
        {
            return !string.IsNullOrWhiteSpace(_Text);
        }

        /// <summary>
        /// The last element of a dotted name, e.g. "System.Collections.Generic.List`1" gives "List`1".
        /// Null stays null.
        /// </summary>
        public static string LastElement(string _Text, char _Separator = '.')
        {
            if (_Text == null)
            {
                return null;
            }

            return _Text.Substring(_Text.LastIndexOf(_Separator) + 1);
        }

        /// <summary>
        /// True when the text has at least one character and only the digits 0-9.
        /// </summary>
        public static bool ContainsOnlyNumbers(this string _Text)
        {
            return !string.IsNullOrEmpty(_Text) && _Text.All(c => c >= '0' && c <= '9');
        }

        /// <summary>
        /// True when the text has at least one digit and otherwise only digits and the separators
        /// '.', ',', '-', ' ' (e.g. "1.024", "-10").
        /// </summary>
        public static bool ContainsOnlyNumbersAndSeparators(string _Text)
        {
            return !string.IsNullOrEmpty(_Text)
                && _Text.Any(c => c >= '0' && c <= '9')
                && _Text.All(c => (c >= '0' && c <= '9') || c == '.' || c == ',' || c == '-' || c == ' ');
        }
    }
}
