/*
 * Static input checks for web fields, all built the same way: each XxxCheck passes a null or empty
 * string, or a string its XxxFilter leaves unchanged. A filter returns the cleaned text, and the
 * check reports whether cleaning was needed. Null never reaches a filter through a check, because
 * IsNullOrEmpty short-circuits first.
 */
using System;
using System.Text.RegularExpressions;


namespace TeltaNia.Common.Util
{
    public class WebInputValidation
    {

        public static string PasswordFilter(string _source)
        {
            return _source;
        }



        public static bool PasswordChedk(string _source)
        {
            return string.IsNullOrEmpty(_source)
                || _source.Equals(PasswordFilter(_source));
        }


        /// <summary>
        /// Removes every character that is not a word character (a letter, digit or underscore), a
        /// space or a hyphen. For example, "a_b-c!" becomes "a_b-c". Calling this directly with
        /// null throws from Regex.Replace.
        /// </summary>
        public static string SimpleFilter(string _source)
        {
            return Regex.Replace(_source, @"[^\w -]", "");
        }


        /// <summary>
        /// Returns false as soon as SimpleFilter would drop a character. For example, "a_b-c!"
        /// fails, while "a b-c" passes.
        /// </summary>
        public static bool SimpleCheck(string _source)
        {
            return string.IsNullOrEmpty(_source)
                || _source.Equals(SimpleFilter(_source));
        }


        public static string UserIdFilter(string _source)
        {
            return _source;
        }


        public static bool UserIdCheck(string _source)
        {
            return string.IsNullOrEmpty(_source)
                || _source.Equals(UserIdFilter(_source));
        }


        public static string NumberDecimalFilter(string _source)
        {
            return _source;
        }


        public static bool NumberDecimalCheck(string _source)
        {
            return string.IsNullOrEmpty(_source)
                || _source.Equals(NumberDecimalFilter(_source));
        }

        public static string NumberHexFilter(string _source)
        {
            return _source;
        }


        public static bool NumberHexCheck(string _source)
        {
            return string.IsNullOrEmpty(_source)
                || _source.Equals(NumberHexFilter(_source));
        }


        public static string PincodeFilter(string _source)
        {
            return _source;
        }

        public static bool PincodeCheck(string _source)
        {
            return string.IsNullOrEmpty(_source)
                || _source.Equals(PincodeFilter(_source));
        }
    }
}
