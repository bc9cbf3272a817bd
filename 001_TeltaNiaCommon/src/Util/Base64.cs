using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Base64 of text: the text's UTF-8 bytes are encoded, and decoding gives the text back.
    /// </summary>
    public static class Base64
    {
        private static readonly Regex Base64Pattern = new Regex(@"^[A-Za-z0-9+/]*={0,2}$", RegexOptions.Compiled);

        /// <summary>
        /// True when the text is non-empty, a multiple of 4 characters long and only Base64
        /// characters with at most two '=' at the end.
        /// </summary>
        public static bool IsBase64String(string _Text)
        {
            if (string.IsNullOrEmpty(_Text) || _Text.Length % 4 != 0 || !Base64Pattern.IsMatch(_Text))
            {
                return false;
            }

            try
            {
                Convert.FromBase64String(_Text);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        public static string EncodeBase64(string _PlainText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(_PlainText));
        }

        public static string DecodeBase64(string _EncodedText)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(_EncodedText));
        }
    }
}
