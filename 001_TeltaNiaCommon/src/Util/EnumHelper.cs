using System;
using System.Collections;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Helpers for enumerations (TryParse of an enum type) and for walking a plain IEnumerator.
    /// </summary>
    public static class EnumHelper<T>
    {
        /// <summary>
        /// Lets a foreach walk an IEnumerator (such as Evidence.GetHostEnumerator()). The items are
        /// handed out as they are, whatever their type.
        /// </summary>
        public static IEnumerable GetEnumerable(IEnumerator _Enumerator)
        {
            while (_Enumerator != null && _Enumerator.MoveNext())
            {
                yield return _Enumerator.Current;
            }
        }

        /// <summary>
        /// Parses a member name (any case) or number of the enum type T. False, with default(T),
        /// when the text is empty, does not parse or T is no enum.
        /// </summary>
        public static bool TryParse(string _Value, out T _Result)
        {
            _Result = default(T);
            if (!typeof(T).IsEnum || string.IsNullOrWhiteSpace(_Value))
            {
                return false;
            }

            try
            {
                _Result = (T)Enum.Parse(typeof(T), _Value.Trim(), true);
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }
        }
    }
}
